/*
 * Declares a single awaitable, cancellable step that initializes the leaderboard panel.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot272.LeaderBoard.Ui
{
	internal interface ISlot272LeaderBoardPanelDecorator
	{
		Task InitializeLeaderBoardPanelAsync(CancellationToken token);
	}
}
