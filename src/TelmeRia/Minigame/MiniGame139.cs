/*
 * Extends the MiniGame125 bonus so that each message built by GetMessage also carries
 * FlyTargetPointName, the name of the progress point that a won item flies to. The name joins a
 * tier group chosen from WinId with the current progress step for that WinId.
 */
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Minigame
{
    public class MiniGame139 : MiniGame125.MiniGame125
    {
        /// <summary>
        /// Example: WinId 2 at step 3 gives ui_progress.major.point_center_3.
        /// </summary>
        private const string TargetFlyObjectTemplate = "ui_progress.{0}.point_center_{1}";
        private const string FlyTargetPointNameKey = "FlyTargetPointName";

        public MiniGame139(IGameService gameService, MinigameStartParams startParams, SlotsGame game)
            : base(gameService, startParams, game, 139, 15)
        {
        }

        protected override IMessageCore GetMessage(BonusLevelResponse response, MessageResult result)
        {
            var message = (RoundMessage)base.GetMessage(response, result);

            // The base message must hold an int WinId for this cast to succeed.
            message.SetValue(FlyTargetPointNameKey, GetFlyTargetPointName((int)message.GetPropertyValue("WinId")));

            return message;
        }

        private string GetFlyTargetPointName(int winId)
        {
            var progressGroupName = GetActiveProgressGroupName(winId);
            var step = Progress.GetStep(winId);

            return string.Format(TargetFlyObjectTemplate, progressGroupName, step);
        }

        private string GetActiveProgressGroupName(int winId)
        {
            // Ids outside 0..4 fall back to mini, the same as 0.
            switch (winId)
            {
                case 0:
                return "mini";
                case 1:
                return "minor";
                case 2:
                return "major";
                case 3:
                return "grand";
                case 4:
                return "mega";
                default:
                return "mini";
            }
        }
    }
}
