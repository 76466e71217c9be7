using System;
using Monosyne.Scene.V3;
using Slots.Common.Screen;
using ZALVETIA.Common.UI.Model.SceneBehaviors;

namespace TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot
{
    /// <summary>
    /// The jackpot win popup that hands its close timing to an AutoCloseBehavior, as
    /// AutoClosePopupV3Layout does; derived popups override the two properties.
    /// </summary>
    public class AutoCloseInnerJackpotPopupWithMultipleStates : InnerJackpotPopupWithMultipleStates,
        ISceneBehaviorTarget<AutoCloseBehavior>
    {
        protected virtual TimeSpan AutoCloseTime => TimeSpan.FromSeconds(10);

        protected virtual bool IsCloseByTouch => true;

        public AutoCloseInnerJackpotPopupWithMultipleStates(ContainerNode node) : base(node)
        {
        }

        public void SetCoinsAmount(long coinsAmount)
        {
            SetWin(coinsAmount);
        }

        public void SetupBehavior(AutoCloseBehavior behavior)
        {
            behavior.AutoCloseTime = AutoCloseTime;
            behavior.IsCloseByTouch = IsCloseByTouch;
        }
    }
}
