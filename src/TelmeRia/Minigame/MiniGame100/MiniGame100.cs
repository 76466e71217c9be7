/*
 * Hosts bonus game 100 by choosing a sub-minigame from the start round (14 gives
 * BeansTalkMinigame, 15 gives GiantsCaveMinigame) and forwarding start, restore, response
 * conversion and selection filtering to it. The top panel is hidden on Start and shown again on
 * Stop. When a response leaves the bonus finished, pending queued messages are dropped and a
 * finish message for the engine's last round follows the sub-minigame's own messages.
 */
using System;
using System.Collections.Generic;
using ZALVETIA.Common.UI.Movies;
using TelmeRia.Minigame.Controllers;
using TelmeRia.Minigame.Minigame.MiniGame100.SubMinigames;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Minigame.MiniGameResources;
using TelmeRia.Slot.Events.TopPanelEvents;
using ZALVETIA.SlotUIEssentials.UI.Prefabs.Popups.Model;
using ZALVETIA.SlotUIEssentials.UI.Views.Popups;
using Monosyne.Components;
using Monosyne.Utils;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Interface;
using MinigameEngine.Infrastructure.Messaging;

namespace TelmeRia.Minigame.MiniGame100
{
	public class MiniGame100 : MiniGamePluginV3.MiniGamePluginV3
	{
		private readonly ISubMinigame _currentMiniGame;

		private readonly int _bonusRoomIndex;

		public MiniGame100(IGameService gameService, MinigameStartParams startParams, SlotsGame game)
			: base(100, gameService, startParams, game)
		{
			_bonusRoomIndex = startParams.StartRound;
			_currentMiniGame = GetMiniGame(startParams.StartRound);
		}

		public override void Start()
		{
			base.Start();
			EventAggregator.SendMessageAsync(new TopPanelVisible(false));
		}

		public override void Stop()
		{
			base.Stop();
			EventAggregator.SendMessageAsync(new TopPanelVisible(true));
		}

		protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
		{
			_currentMiniGame.InitializeStartMessage(initMessage);
		}

		protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
		{
			// Restored messages are added to the base class's RestoreMessages list.
			return _currentMiniGame.GetRestoreMessage(bonusMessage, RestoreMessages, GetSelectionArgs);
		}

		protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
		{
			foreach (IMessageCore roundMessage in _currentMiniGame.GetRoundMessages(response, GetSelectionArgs(response.userSelection)))
			{
				yield return roundMessage;
			}
			// Checked only after all of the sub-minigame's messages have been yielded.
			if (BonusGameState == BonusState.Finished)
			{
				// Stops and clears pending queued messages before the finish message is added.
				StopMessagesQueue(true);
				ClearMessagesQuery();
				IRoundMessage finalMessage = GetFinishMessage(response);
				_currentMiniGame.PrepareFinalMessage(finalMessage);
				yield return new NextRoundMessage(base.MiniGameEngine.LastRoundIndex, finalMessage)
				{
					PlayFinishAnimation = false
				};
			}
		}

		protected override void OnUserSelection(object sender, MinigameEngine.Infrastructure.Messaging.SelectionEventArgs e)
		{
			// Positions the sub-minigame reports as already used never reach the base selection
			// handling.
			if (!_currentMiniGame.BreakSelection(e.Index))
			{
				base.OnUserSelection(sender, e);
			}
		}

		protected override string GetConfigFileName()
		{
			// Example: start round 15 loads bonus/config15.xml.
			return $"bonus/config{_bonusRoomIndex}.xml";
		}

		private ISubMinigame GetMiniGame(int bonusChosenRoom)
		{
			switch (bonusChosenRoom)
			{
				case 14:
					return new BeansTalkMinigame();
				case 15:
					// Passes a lambda so the sub-minigame reads the engine's current round at each
					// call, not once at construction.
					return new GiantsCaveMinigame(() => MiniGameEngine.CurrentRound);
				default:
					// Any other start round makes construction fail.
					throw new ArgumentException("Incorrect BonusChoosenRoom in Minigame100");
			}
		}
	}
}
