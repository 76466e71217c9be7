/*
 * Turns a booster duration into the text of one node in the purchase-success popup, alongside the
 * shared layout switching and container extraction. InitializeComponents resolves
 * sizeStatesContainer, ContainerSize and digitDashBoosterTimeTxt in that order. PostInitialize
 * then writes either a minutes text or an hours text, depending on the total length of the
 * duration. The fields are null until InitializeComponents has run.
 */
using System;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Slots.Common.Utils;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PurchaseSuccessfulPopup
{
    [SceneResource("Popups/ItemDigitDashBooster.object")]
    public class PurchaseDigitDashBoosterBenefit : UiControl, IPurchaseBenefit
    {
        public PurchaseDigitDashBoosterBenefit(AbstractNode rootNode) : base(rootNode)
        {
        }

        public void PostInitialize(TimeSpan duration)
        {
            // Durations under one hour are shown in minutes. For example, 30 minutes gives
            // TotalMinutes 30 and the text "30 Mins", and 20 seconds gives 0.333…, rounded to
            // 0.33, so the text is "0.33 Mins".
            if (duration.TotalHours < 1)
            {
                _digitDashBoosterTimeTxt.TextRenderer.Text =
                    $"{Math.Round(duration.TotalMinutes, 2)} Mins";
            }
            else
            {
                // One hour or more prints TotalHours unrounded with current-culture formatting.
                // For example, 1 hour gives "1 Hour", 2 hours gives "2 Hours" and 90 minutes gives
                // "1.5 Hours". The singular is used only when IsDoubleEquals reports that the
                // total equals 1.
                _digitDashBoosterTimeTxt.TextRenderer.Text =
                    $"{duration.TotalHours} Hour{(duration.TotalHours.IsDoubleEquals(1) ? "" : "s")}";
            }
        }

        public ContainerNode ExtractContainer()
        {
            _sizeStatesContainer.RemoveChild(_containerSize);
            return _containerSize;
        }

        #region States machine events

        public void SizeStatesContainer_BigIcon()
        {
            _sizeStatesContainer.StateMachine.SendEvent(States.BigIcon);
        }

        public void SizeStatesContainer_SmallIcon()
        {
            _sizeStatesContainer.StateMachine.SendEvent(States.SmallIcon);
        }

        #endregion States machine events

        #region protected Nodes

        protected ControlNode _sizeStatesContainer;
        protected ContainerNode _containerSize;
        protected BitmapTextNode _digitDashBoosterTimeTxt;

        #endregion protected Nodes

        #region protected override methods

        protected override void InitializeComponents()
        {
            _sizeStatesContainer = _sceneObject.FindById<ControlNode>("sizeStatesContainer");
            _containerSize = _sizeStatesContainer.FindById<ContainerNode>("ContainerSize");
            _digitDashBoosterTimeTxt = _containerSize.FindById<BitmapTextNode>("digitDashBoosterTimeTxt");
            base.InitializeComponents();
        }

        #endregion protected override methods

        public static class States
        {
            public const string BigIcon = "bigIcon";
            public const string SmallIcon = "smallIcon";
        }
    }
}
