/*
 * Wraps the game-pass reward scene object. The size-state control, its ContainerSize child and the
 * minutesValue text are resolved in InitializeComponents. PostInitialize writes a number into that
 * text, the size methods switch the control between bigIcon and smallIcon, and ExtractContainer
 * detaches ContainerSize for the caller. All other members dereference these fields, so they work
 * only after InitializeComponents has run.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PurchaseSuccessfulPopup
{
    /// <summary>
    /// The path holds a {pet} token instead of a fixed name, so which object file loads depends on
    /// how DynamicSceneResource fills it in.
    /// </summary>
    [DynamicSceneResource("Popups/{pet}GamePass.object")]
    public class PurchaseGamePassBenefit : UiControl, IPurchaseBenefit
    {
        
        protected ControlNode _sizeStatesContainer;

        protected ContainerNode _containerSize;

        protected BitmapTextNode _minutesValue;



        public PurchaseGamePassBenefit(AbstractNode rootNode)
            : base(rootNode)
        {
        }



        public ContainerNode ExtractContainer()
        {
            _sizeStatesContainer.RemoveChild(_containerSize);

            return _containerSize;
        }


        public void PostInitialize(int days)
        {
            // The days value is written with int.ToString under the current culture, so 7 shows as
            // "7". The target is the node found under the minutesValue id.
            _minutesValue.TextRenderer.Text = days.ToString();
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
