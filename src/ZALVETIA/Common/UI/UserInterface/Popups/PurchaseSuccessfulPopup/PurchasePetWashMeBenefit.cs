/*
 * Wraps the wash-me reward scene object. InitializeComponents resolves sizeStatesContainer, its
 * ContainerSize child and the minutesValue text. PostInitialize shows a duration in that text, the
 * size methods switch the container between bigIcon and smallIcon, and ExtractContainer detaches
 * ContainerSize for the caller. The text node sits inside ContainerSize, so PostInitialize still
 * updates it after extraction.
 */
using System;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PurchaseSuccessfulPopup
{
    [SceneResource("Popups/WashMe.object")]
    public class PurchasePetWashMeBenefit : UiControl, IPurchaseBenefit
    {
        
        protected ControlNode _sizeStatesContainer;

        protected ContainerNode _containerSize;

        protected BitmapTextNode _minutesValue;



        public PurchasePetWashMeBenefit(AbstractNode rootNode)
            : base(rootNode)
        {
        }



        public void PostInitialize(TimeSpan timeSpan)
        {
            // TotalMinutes is a double formatted under the current culture. 30 minutes shows "30",
            // and 2.5 minutes shows "2.5" or "2,5" depending on the locale. Hours are not split
            // off, so 2 hours shows "120".
            _minutesValue.TextRenderer.Text = timeSpan.TotalMinutes.ToString();
        }

        public ContainerNode ExtractContainer()
        {
            _sizeStatesContainer.RemoveChild(_containerSize);

            return _containerSize;
        }



        #region Size States

        public void SizeStatesContainer_BigIcon()
        {
            _sizeStatesContainer.StateMachine.SendEvent("bigIcon");
        }

        public void SizeStatesContainer_SmallIcon()
        {
            _sizeStatesContainer.StateMachine.SendEvent("smallIcon");
        }

        #endregion



        protected override void InitializeComponents()
        {
            _sizeStatesContainer = _sceneObject.FindById<ControlNode>("sizeStatesContainer");
            _containerSize = _sizeStatesContainer.FindById<ContainerNode>("ContainerSize");
            _minutesValue = _containerSize.FindById<BitmapTextNode>("minutesValue");

            base.InitializeComponents();
        }

        public static class States
        {
            public const string BigIcon = "bigIcon";
            public const string SmallIcon = "smallIcon";
        }
    }
}
