/*
 * Event stream contract for the pachinko lottery handler, with one call per impression or click.
 * Several of the calls carry an isSuccess flag.
 */
using ZALVETIA.Common.Model.Pachinko;

namespace ZALVETIA.Common.UI.UserInterface.Pachinko.EventStream
{
    public interface ILotteryPachinkoHandlerEventStream
    {
        void BallEligibilityImpression(bool isSuccess);
        void ToolTipClick();
        void ToolTipImpression(bool isSuccess);
        void PachinkoSuccessOpenImpression();
        /// <summary>
        /// stackTrace defaults to null, so a failure can be reported with only a message.
        /// </summary>
        void PachinkoFailedOpenImpression(string message, string stackTrace = null);
        void PachinkoWinDialogImpression(DropBallDto ballDto, bool isSuccess);
        void PachinkoMachineToolTipClicks();
        void UpgradeButtonClicked(int range);
    }
}
