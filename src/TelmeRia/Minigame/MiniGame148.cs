/*
 * Configures the BaseMiniGame55 flow with four item names, 18 picks on the start message and a
 * _picks count of 4, and hides the top panel while the game runs.
 */
namespace TelmeRia.Minigame
{
	using System.Collections.Generic;
	using TelmeRia.Minigame.SharedCommon.MiniGame55;
	using TelmeRia.Slot.Events.TopPanelEvents;
	using MinigameEngine.Infrastructure.Messaging;
	using Slots.Common;
	using Slots.Common.API.Model.Machine;
	using Slots.Common.Machines;
	using Slots.Common.Slot;

	public class MiniGame148 : BaseMiniGame55
	{
		public MiniGame148(IGameService gameService, MinigameStartParams startParams, int subGameId, SlotsGame game) : base(gameService, startParams, subGameId, game)
		{
			_items = new List<string>()
			{
				"heart",
				"crown",
				"basket",
				"shoes"
			};
		}

		protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
		{
			base.InitializeStartMessage(initMessage, bonusMessage);
			initMessage.Picks = 18;
			// Set after the base call, so it overrides any value the base initialisation left.
			_picks = 4;
		}

		public override void Start()
		{
			base.Start();
			EventAggregator.SendMessageAsync(new TopPanelVisible(false));
		}

		public override void Stop()
		{
			base.Stop();
			// Shown again only after the base stop has run.
			EventAggregator.SendMessageAsync(new TopPanelVisible(true));
		}
	}
}
