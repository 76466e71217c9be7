/*
 * Contract through which MiniGame100 hands each bonus room's behavior to a sub-minigame: preparing
 * start and final messages, restoring, converting server responses into round messages and
 * filtering user selections.
 */
using System;
using System.Collections.Generic;
using MinigameEngine.Infrastructure.Messaging;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.MiniGame100
{
	internal interface ISubMinigame
	{
		IEnumerable<IMessageCore> GetRoundMessages(BonusLevelResponse response, MinigameEngine.Infrastructure.Messaging.SelectionEventArgs selectionEventArgs);

		IMessageCore PrepareFinalMessage(IRoundMessage finalMessage);

		INextRoundMessage GetRestoreMessage(BonusLevelResponse bonusMessage, List<IMessageCore> restoreMessages, Func<int, MinigameEngine.Infrastructure.Messaging.SelectionEventArgs> getSelectionArgs);

		void InitializeStartMessage(IRoundMessage initMessage);

		/// <summary>
		/// Returning true makes MiniGame100 ignore the selection.
		/// </summary>
		bool BreakSelection(int selection);
	}
}
