/*
 * Builds the game 272 leaderboard panel by asking the shared slot UI control factory to create and
 * initialize it. The result goes through ThrowCanceledIfNull before it is returned.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Ui;
using static TelmeRia.Shared.Utils;

namespace TelmeRia.Slot.Slot.Slot272.LeaderBoard.Factory
{
    internal class Slot272LeaderBoardFactory
    {
        private readonly SlotUiControlFactory _uiControlFactory;

        public Slot272LeaderBoardFactory(SlotUiControlFactory uiControlFactory)
        {
            _uiControlFactory = uiControlFactory;
        }

        public async Task<Slot272LeaderBoardPanelUiControl> LoadLeaderBoardPanelAsync(CancellationToken token)
        {
            var leaderBoardPanelUiControl = await _uiControlFactory.CreateAndInitializeAsync<Slot272LeaderBoardPanelUiControl>(token);
            // A null control is not returned as is: ThrowCanceledIfNull gets the chance to turn it
            // into a cancellation, so callers only need to handle a control or an exception.
            ThrowCanceledIfNull(leaderBoardPanelUiControl);
            return leaderBoardPanelUiControl;
        }
    }
}
