/*
 * Level rush variant of the XP bar contract. It extends IXpBar with a level-left count, a
 * remaining-time update, a fail tooltip, and holders for extra nodes.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ZALVETIA.Common.UI.UserInterface.TopPanel.XpBar;
using System;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.Model.LevelRush;

namespace ZALVETIA.Common.UI.UserInterface.LevelRush.LevelRushXpBar
{
    public interface ILevelRushXpBarUiControl : IXpBar
    {
        ContainerNode TotalProgressIndicatorHolder { get; }

        void SetLevelLeft(int levelLeft);

        Monosyne.IFramePulse FramePulse { get; }

        void UpdateTime(TimeSpan timeSpan);

        /// <summary>
        /// Returns a Task, so callers can await its completion before going on.
        /// </summary>
        Task ShowFailChallengeTooltipAsync();

        ControlNode CommunicationsTooltipHolder { get; }
    }
}
