/*
 * Wraps the promotion-wheel reward scene object, which adds an image slot and a title to the usual
 * size-state layout. InitializeComponents resolves ContainerSize and, under it, icon_placeholder
 * with its holder child and titleTxt with its txt child. PostInitialize writes a name into txt,
 * and ImagePlaceholder exposes holder so a caller can attach an image. Two state machines are
 * driven independently: bigIcon and smallIcon on sizeStatesContainer, and default and new_icon on
 * icon_placeholder.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PurchaseSuccessfulPopup
{
    [SceneResource("Popups/promotionWheel.object")]
    public class PurchasePromotionWheelBenefit : UiControl, IPurchaseBenefit
    {
        
        protected ControlNode _sizeStatesContainer;

        protected ContainerNode _containerSize;

        protected ControlNode _icon_placeholder;

        protected BitmapTextNode _winnersWheel;

        protected ContainerNode _titleTxt;

        protected ContainerNode _holder;

        protected BitmapTextNode _txt;

        /// <summary>
        /// This returns null until InitializeComponents has run, because holder is assigned only
        /// there.
        /// </summary>
        public ContainerNode ImagePlaceholder
        {
            get
            {
                return _holder;
            }
        }
        public PurchasePromotionWheelBenefit(AbstractNode node)
            : base(node)
        {
        }



        /// <summary>
        /// The string is written unchanged into the txt node inside titleTxt.
        /// </summary>
        public void PostInitialize(string name)
        {
            _txt.TextRenderer.Text = name;
        }

        public ContainerNode ExtractContainer()
        {
            // Holder and txt live inside ContainerSize, so anything attached through
            // ImagePlaceholder moves with the extracted node.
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



        #region Icon Placeholder States

        public void IconPlaceholder_Default()
        {
            _icon_placeholder.StateMachine.SendEvent("default");
        }

        public void IconPlaceholder_NewIcon()
        {
            _icon_placeholder.StateMachine.SendEvent("new_icon");
        }

        #endregion



        protected override void InitializeComponents()
        {
            _sizeStatesContainer = _sceneObject.FindById<ControlNode>("sizeStatesContainer");
            _containerSize = _sizeStatesContainer.FindById<ContainerNode>("ContainerSize");
            _icon_placeholder = _containerSize.FindById<ControlNode>("icon_placeholder");
            _winnersWheel = _containerSize.FindById<BitmapTextNode>("WinnersWheel");
            _titleTxt = _containerSize.FindById<ContainerNode>("titleTxt");

            // These two searches start from nodes resolved above, so they must stay after the
            // icon_placeholder and titleTxt lookups.
            _holder = _icon_placeholder.FindById<ContainerNode>("holder");
            _txt = _titleTxt.FindById<BitmapTextNode>("txt");

            base.InitializeComponents();
        }

        /// <summary>
        /// These strings repeat the literals passed to SendEvent. Changing one without the other
        /// leaves the constant out of step with the event actually sent.
        /// </summary>
        public static class States
        {
            public const string BigIcon = "bigIcon";
            public const string SmallIcon = "smallIcon";
            public const string Default = "default";
            public const string NewIcon = "new_icon";
        }
    }
}
