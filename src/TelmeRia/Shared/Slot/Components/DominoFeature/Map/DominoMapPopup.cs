/*
 * Layout of the progressive map popup, holding the path segments found by the item_{0} pattern, a
 * placeholder container for animation nodes and a back button. The owning component calls
 * SetProgress to mark the segments. It may also add animation nodes, read segment world positions
 * to place them, and hide segments or the back button. Segment ids index the found list directly.
 */
using System.Collections.Generic;
using ZALVETIA.Common.UI.UserInterface.Popups;
using TelmeRia.Shared.Slot.Components.DominoFeature.Timer;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Shared.Slot.Components.DominoFeature.Map
{
    [SlotResource("slot/feature/domino/popups/progressive_map/scene.object")]
    public class DominoMapPopup : PopupV3Layout<Unit>
    {
        private List<ControlNode> _pathSegments;
        private ContainerNode _animationHolder;
        private ButtonNode _backButton;

        public DominoFeatureCounter Counter { get; private set; }

        public DominoMapPopup(ContainerNode node) : base(node) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _pathSegments = _sceneObject.FindAllByPattern<ControlNode>("item_{0}");
            _animationHolder = _sceneObject.FindById<ContainerNode>("animation_placeholder");
            _backButton = _sceneObject.FindById<ButtonNode>("back_button");
        }

        private void InitCounter()
        {
            Counter = new DominoFeatureCounter(_sceneObject.FindById<BitmapTextNode>("txt_0"), _sceneObject.FindById<BitmapTextNode>("txt_1"),
                _sceneObject.FindById<BitmapTextNode>("txt_2"));
        }

        /// <summary>
        /// Segments before segmentId become inactive and the rest active. With segmentId 2, items 0
        /// and 1 are inactive and item 2 onward is active, while 0 leaves every segment active.
        /// </summary>
        public void SetProgress(int segmentId)
        {
            for (var i = 0; i < _pathSegments.Count; i++)
            {
                _pathSegments[i].PostStateMachineEvent(i < segmentId
                    ? "inactive"
                    : "active");
            }
        }

        public Vector2D GetSegmentWorldPosition(int segmentId)
        {
            // The position comes from the segment's computed world transform, so it includes
            // parent offsets rather than only the local placement.
            return _pathSegments[segmentId].CalculateTransformModel().WorldTransform.Position;
        }

        public void HideSegment(int segmentId)
        {
            _pathSegments[segmentId].Hidden = true;
        }

        /// <summary>
        /// Added nodes become children of the animation_placeholder container and take its place in
        /// the layout.
        /// </summary>
        public void AddAnimation(AbstractNode animation)
        {
            _animationHolder.AddChild(animation);
        }

        public void DisableClose()
        {
            _backButton.Hidden = true;
        }
    }
}
