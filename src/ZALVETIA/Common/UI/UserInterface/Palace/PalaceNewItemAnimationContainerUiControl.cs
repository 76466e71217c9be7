/*
 * Holds one new-item animation: a layout node with an animator that has a slot for the effect
 * object and a slot for the item icon. Callers put their own effect and sprite into those slots,
 * place the container and size its layout bounds. The main palace scene then attaches it to its
 * icon placeholder.
 */
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.Palace
{
    [SceneResource("Palace/UiComponents/newItemAnimator.object")]
    public class PalaceNewItemAnimationContainerUiControl : UiControl
    {
        protected LinearLayoutGroupNode _newItemAnim;
        protected ControlNode _newItemAnimator;
        protected ContainerNode _flameEffectHolder;
        protected RenderStatesNode _roomIconsHolder;

        public PalaceNewItemAnimationContainerUiControl(AbstractNode rootNode) : base(rootNode) { }

        /// <summary>
        /// The effect is added as an extra child; earlier effects are not removed, so calling this
        /// twice leaves both.
        /// </summary>
        public void SetAnimationEffectObject(PalaceNewItemAnimationEffectUiControl effectObject)
        {
            _flameEffectHolder.AddChild(effectObject);
        }

        public void SetItemImage(SpriteNode image)
        {
            _roomIconsHolder.AddChild(image);
        }

        /// <summary>
        /// Moves the whole control through its own transform, not the inner layout node.
        /// </summary>
        public void SetPosition(Vector2D position)
        {
            TransformModel.Position = position;
        }

        /// <summary>
        /// Only the inner layout node's bounds are resized; the position set by SetPosition is left
        /// as it is.
        /// </summary>
        public void SetBoundsSize(int width, int height)
        {
            _newItemAnim.BoundingRect.Width = width;
            _newItemAnim.BoundingRect.Height = height;
        }

        /// <summary>
        /// The effect and icon holders are looked up inside the animator, which is found inside the
        /// layout node, so the order of these lookups cannot change.
        /// </summary>
        protected override void InitializeComponents()
        {
            _newItemAnim = _sceneObject.FindById<LinearLayoutGroupNode>("newItemAnim");
            _newItemAnimator = _newItemAnim.FindById<ControlNode>("newItemAnimator");
            _flameEffectHolder = _newItemAnimator.FindById<ContainerNode>("flameEffectHolder");
            _roomIconsHolder = _newItemAnimator.FindById<RenderStatesNode>("roomIconsHolder");

            base.InitializeComponents();
        }
    }
}
