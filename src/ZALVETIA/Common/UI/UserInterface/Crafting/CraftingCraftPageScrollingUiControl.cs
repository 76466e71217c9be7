/*
 * Wraps the scrolling craft page content. It exposes the item placeholder and the resource layout
 * row to callers, and turns clicks on the left and right arrow buttons into a direction of -1 or 1
 * on DishNavigationButtonClicked. Fields are resolved by id in InitializeComponents. The click
 * handlers are attached in OnInitialize and detached in Dispose, so the buttons must already be
 * found when OnInitialize runs. Intro and outro animations are posted to both arrow containers
 * together and finish as one task.
 */
namespace ZALVETIA.Common.UI.UserInterface.Crafting {
    using Monosyne;
    using Monosyne.Ext;
    using Monosyne.Fsm;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Layout;
    using Monosyne.Scene.V3.Widgets;
    using Slots.Common.Scene.Resources;
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;


    [SceneResource("Crafting/CraftPage/pageContent.object")]
    public class CraftingCraftPageScrollingUiControl : Slots.Common.Screen.UiControl {
        //Screen Objects

        protected ControlNode _craftItemPlaceholder;
        /// <summary>
        /// Raised with -1 for the left arrow and 1 for the right arrow. With no subscribers the
        /// null-conditional invoke does nothing.
        /// </summary>
        public event Action<int> DishNavigationButtonClicked;

        protected ControlNode _dishLeftAnimationStates;

        protected ControlNode _dishRightAnimationStates;

        protected LinearLayoutGroupNode _resourceContainer;

        protected ButtonNode _dishLeftBtn;

        protected ButtonNode _dishRightBtn;


        //Methods

        public CraftingCraftPageScrollingUiControl(AbstractNode rootNode) : base(rootNode) {
        }
        public ControlNode CraftItemContainer => _craftItemPlaceholder;
        public LinearLayoutGroupNode CraftResourceContainer => _resourceContainer;

        protected override void OnInitialize() {
            _dishRightBtn.Clicked += OnDishRightBtnClicked;
            _dishLeftBtn.Clicked += OnDishLeftBtnClicked;
            base.OnInitialize();
        }

        /// <summary>
        /// Sets the horizontal spacing of the resource row from the item count, using as its unit
        /// the width of the first craft item found under this control. With 4 items and an item
        /// width of 100, spacing becomes -85, so items overlap. With 5 items it becomes -25, and
        /// any other count resets it to 0. If no craft item exists, the spacing is left as it was.
        /// </summary>
        internal void SetItemsOffset(int totalItems) {
            var craftItem = FindByType<CraftPageCraftItemUiControl>().FirstOrDefault();
            if ( craftItem != null ) {
                var itemOffsetMultiplyFactor = 0.0;
                // Bounds are recalculated before BoundingRect.Width is read below.
                craftItem.CalculateBounds();
                switch ( totalItems ) {
                case 4:
                    itemOffsetMultiplyFactor = -0.85 * craftItem.BoundingRect.Width;
                    break;
                case 5:
                    itemOffsetMultiplyFactor = -0.25 * craftItem.BoundingRect.Width;
                    break;
                default:
                    itemOffsetMultiplyFactor = 0;
                    break;
                }
                // The int cast truncates toward zero, so -0.85 * 99 = -84.15 becomes -84.
                _resourceContainer.LinearLayoutGroup.HorizontalSpacing = (int)itemOffsetMultiplyFactor;
            }
        }

        private void OnDishLeftBtnClicked() {
            DishNavigationButtonClicked?.Invoke(-1);
        }

        private void OnDishRightBtnClicked() {
            DishNavigationButtonClicked?.Invoke(1);
        }

        /// <summary>
        /// Removes the same handlers that OnInitialize added, before base disposal.
        /// </summary>
        protected override void Dispose(bool disposing) {
            _dishRightBtn.Clicked -= OnDishRightBtnClicked;
            _dishLeftBtn.Clicked -= OnDishLeftBtnClicked;

            base.Dispose(disposing);
        }

        #region Events
        #region FSM

        ///Generated:FSMHandlerFieldDeclaration
        #region States
        public static class States {
            public const string Empty = "empty";
            public const string Default = "default";
            public const string Intro = "intro";
            public const string Outro = "outro";
            public const string Up = "up";
            public const string Hide = "hide";
        }
        #endregion
        public void DishLeftAnimationStates_Empty() { _dishLeftAnimationStates.StateMachine.SendEvent("empty"); }
        public void DishLeftAnimationStates_Default() { _dishLeftAnimationStates.StateMachine.SendEvent("default"); }
        public void DishLeftAnimationStates_Intro() { _dishLeftAnimationStates.StateMachine.SendEvent("intro"); }
        public void DishLeftAnimationStates_Outro() { _dishLeftAnimationStates.StateMachine.SendEvent("outro"); }
        public void DishLeftBtn_Up() { _dishLeftBtn.StateMachine.SendEvent("up"); }
        public void DishLeftBtn_Hide() { _dishLeftBtn.StateMachine.SendEvent("hide"); }
        public void DishRightAnimationStates_Empty() { _dishRightAnimationStates.StateMachine.SendEvent("empty"); }
        public void DishRightAnimationStates_Default() { _dishRightAnimationStates.StateMachine.SendEvent("default"); }
        public void DishRightAnimationStates_Intro() { _dishRightAnimationStates.StateMachine.SendEvent("intro"); }
        public void DishRightAnimationStates_Outro() { _dishRightAnimationStates.StateMachine.SendEvent("outro"); }
        public void DishRightBtn_Up() { _dishRightBtn.StateMachine.SendEvent("up"); }
        public void DishRightBtn_Hide() { _dishRightBtn.StateMachine.SendEvent("hide"); }

        #endregion FSM
        #endregion Events


        /// <summary>
        /// Sends hide to both arrow buttons themselves, not to their animation containers.
        /// </summary>
        public void HideArrows() {
            DishLeftBtn_Hide();
            DishRightBtn_Hide();
        }

        internal Task PlayArrowsIntroAnimationAsync(CancellationToken disposeToken) {
            return PlayArrowsAnimationAsync("intro", disposeToken);
        }

        internal Task PlayArrowsOutroAnimationAsync(CancellationToken disposeToken) {
            return PlayArrowsAnimationAsync("outro", disposeToken);
        }

        /// <summary>
        /// Posts the same event id to the right and left arrow containers and passes the token to
        /// each. The returned task completes only when both posts have completed.
        /// </summary>
        internal Task PlayArrowsAnimationAsync(string animationId, CancellationToken disposeToken) {
            return Task.WhenAll(_dishRightAnimationStates.PostStateMachineEventAsync(animationId, disposeToken),
                                _dishLeftAnimationStates.PostStateMachineEventAsync(animationId, disposeToken));
        }

        /// <summary>
        /// Puts both arrow containers into the default state directly, without awaiting an
        /// animation.
        /// </summary>
        internal void SetArrowsIntroDefaultState() {
            DishRightAnimationStates_Default();
            DishLeftAnimationStates_Default();
        }
                
        protected override void InitializeComponents() {
            _craftItemPlaceholder = _sceneObject.FindById<ControlNode>("craftItemPlaceholder");

            _dishLeftAnimationStates = _sceneObject.FindById<ControlNode>("dishLeftAnimationStates");

            _dishRightAnimationStates = _sceneObject.FindById<ControlNode>("dishRightAnimationStates");

            _resourceContainer = _sceneObject.FindById<LinearLayoutGroupNode>("resourceContainer");

            // Each button is looked up inside its arrow container, so the containers must be
            // resolved first.
            _dishLeftBtn = _dishLeftAnimationStates.FindById<ButtonNode>("dishLeftBtn");

            _dishRightBtn = _dishRightAnimationStates.FindById<ButtonNode>("dishRightBtn");


            base.InitializeComponents();
        }
    }
}
