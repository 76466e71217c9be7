/*
 * Generic contract, over a bonus response type, for a minigame that fills its start message,
 * builds restore messages, converts each response into messages and builds a finish message.
 */
using System.Collections.Generic;
using Monosyne.Components;
using MinigameEngine.Infrastructure.Messaging;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.MiniGame196
{
	public interface ISeparatedMiniGame<TBonusResponse>
	{
		bool IsIdleAnimationSupported { get; }
		void InitializeStartMessage(IRoundMessage initMessage, TBonusResponse response);
		INextRoundMessage CreateRestoreMessages(TBonusResponse restore);
		IEnumerable<IMessageCore> ConvertResponseToMessage(TBonusResponse response, int localSelection);
		/// <summary>
		/// The formula is null when the caller omits it.
		/// </summary>
		IRoundMessage GetFinishMessage(TBonusResponse response, string formula = null);
	}
}
