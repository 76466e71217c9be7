/*
 * Extends the separated-minigame contract with scene-based initialization and two events: one
 * requesting free spins with a mode, a count and the current progress, one asking for the next
 * round message for a Slot231BonusResponse.
 */
using TelmeRia.Minigame.Common.Provider;
using TelmeRia.Minigame.MiniGame196;
using TelmeRia.Slot.Events.TopPanelEvents;
using TelmeRia.Slot.Util;
using Monosyne.Components;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.Minigame.MiniGame231
{
	public interface ISeparatedMiniGame231<TBonusResponse> : ISeparatedMiniGame<TBonusResponse>
	{
		event StartFreeSpins OnStartFreeSpins;
		event StartNextRound OnStartNextRound;
		void Initialize(TBonusResponse response, GameComponent scene);
	}

	public delegate void StartFreeSpins(int freeSpinsMode, int freeSpinsCount, int currentProgress);
	/// <summary>
	/// Handlers return the message; with several handlers attached, the raiser receives the value
	/// from the last one invoked.
	/// </summary>
	public delegate NextRoundMessage StartNextRound(Slot231BonusResponse response);
}
