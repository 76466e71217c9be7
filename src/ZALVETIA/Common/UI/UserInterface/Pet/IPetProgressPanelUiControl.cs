/*
 * Pet progress panel contract. It has three holders, ribbon, glow and booster visuals, float
 * progress, a jackpot counter, a booster timer and a relegation line, plus click events for
 * relegation and the bar wheel.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Scene.V3;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Pet
{
    public interface IPetProgressPanelUiControl
    {
        event Action OnRelegationClicked;

        event Action OnBarWheelClicked;

        UiControl UiControl { get; }

        ContainerNode DefaultMilestonesHolder { get; }

        ContainerNode PassMilestonesHolder { get; }

        ContainerNode TooltipHolder { get; }
        
        void Show();
        void ShowGlow();
        void HideRibbon();
        void ShowRibbon();
        void RibbonOff();
        void ShowBoosterBackground(bool value);

        /// <summary>
        /// SetProgress returns at once, while SetProgressAsync returns a Task and takes a token
        /// named disposeToken.
        /// </summary>
        void SetProgress(float value);
        Task SetProgressAsync(float value, CancellationToken disposeToken);

        void UpdateJackpotsNumber(int jackpotsNumber);

        void ShowBoostTimer();
        void HideBoostTimer();
        void UpdateBoosterTime(TimeSpan time);
        void SetRelegationLine(float value);
        void HideBoosterIndicator();
    }
}
