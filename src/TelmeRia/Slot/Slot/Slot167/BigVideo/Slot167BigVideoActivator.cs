/*
 * Chooses which big video play state to enter, based on the icons shown in the latest stop
 * response.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Components;

namespace TelmeRia.Slot.Slot.Slot167.BigVideo
{
	internal class Slot167BigVideoActivator : BigVideoActivator
	{
		private const string PlayStatePattern = "play{0}";

		private readonly IGameStateMachine<SpinResponse> _stateMachine;

		/// <summary>
		/// Recomputed on each read rather than cached, so it follows whichever response the stop
		/// state holds at that moment.
		/// </summary>
		protected override string PlayState => GetPlayeState();

		public Slot167BigVideoActivator(TelmeRia.Core.ReelEngine engine, LoadContext context, GameComponent bigVideoHolder)
			: base(engine, context, bigVideoHolder)
		{
			// Looked up once from the game environment; later reads go through its Stop state.
			_stateMachine = context.GameEnvironment.GetGameStateMachine<IGameStateMachine<SpinResponse>>();
		}

		private string GetPlayeState()
		{
			// Picks "play2" when any view reel icon equals 2 and "play1" otherwise, so 2 in the
			// reels gives "play2".
			bool hasWildIcon = _stateMachine.Stop.CurrentResponse.ViewReels.SelectMany((List<int> i) => i).Any((int i) => Slot167Constants.WildIconId == i);
			return string.Format(PlayStatePattern, hasWildIcon ? 2 : 1);
		}
	}
}
