/*
 * Controls one scratch field cell laid out inside a layout group. Its button click becomes
 * ItemClicked, and its field, highlight, idle and reward animations are driven by events sent to
 * named state machines. Callers place prize visuals in RewardItemHolder, mark the active cell with
 * HighlightItem, and play the player scratch, auto scratch or win animation through the awaitable
 * Start methods. The highlight, idle and reward animation nodes are all found inside the scratch
 * field node.
 */
using System;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.ScratchCard
{
    [DynamicSceneResource("{FortuneBattles}/ScratchCard/scratchField.object")]
    [NotUniquePerMoment(18)]
    public class ScratchItemHolderUiControl : LayoutElementUiControl
    {
        /// <summary>
        /// Literal event names the cell's state machines receive. Default is shared by the field,
        /// idle and reward animation nodes.
        /// </summary>
        public static class States
        {
            public const string Default = "default";
            public const string ScratchAnim = "scratchAnim";
            public const string AutoScratchAnim = "autoScratchAnim";
            public const string Cleaned = "cleaned";
            public const string Inactive = "inactive";
            public const string Activated = "activated";
            public const string Anim = "anim";
            public const string ShowAnim = "showAnim";
            public const string Up = "up";
        }

        protected ControlNode _scratchField;
        protected ButtonNode _scratchBtn;
        protected ControlNode _activeItemStates;
        protected ControlNode _idleFieldAnim;
        protected ControlNode _collectRewardAnimation;
        protected ContainerNode _itemPrizeHolder;
        /// <summary>
        /// The prize holder is found inside the activeItemStates node, so content placed here sits
        /// under the highlight states.
        /// </summary>
        public ContainerNode RewardItemHolder => _itemPrizeHolder;

        public event Action ItemClicked;

        public ScratchItemHolderUiControl(BoundsLayoutElementNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Forwards the scratch button click to ItemClicked. This relies on _scratchBtn having
            // been assigned in InitializeComponents.
            _scratchBtn.Clicked += () => ItemClicked?.Invoke();
        }

        /// <summary>
        /// DrawOrder is set to 1 before the scratch animation event is posted and set back to 0
        /// once the returned task completes. This cell therefore differs in draw order from cells
        /// left at 0 only while it is being scratched.
        /// </summary>
        public async System.Threading.Tasks.Task StartScratchAnimationAsync(
            System.Threading.CancellationToken disposeToken)
        {
            DrawOrder = 1;
            await _scratchField.PostStateMachineEventAsync(States.ScratchAnim, disposeToken);
            DrawOrder = 0;
        }

        /// <summary>
        /// The win animation runs on the reward animation node, not on the scratch field, so it
        /// does not change the field's scratch state.
        /// </summary>
        public System.Threading.Tasks.Task StartWinAnimationAsync(System.Threading.CancellationToken disposeToken)
        {
            return _collectRewardAnimation.PostStateMachineEventAsync(States.ShowAnim, disposeToken);
        }

        /// <summary>
        /// Plays the automatic scratch on the same field node as the player scratch, but leaves
        /// DrawOrder unchanged.
        /// </summary>
        public System.Threading.Tasks.Task StartMissingAnimationAsync(System.Threading.CancellationToken disposeToken)
        {
            return _scratchField.PostStateMachineEventAsync(States.AutoScratchAnim, disposeToken);
        }

        /// <summary>
        /// This only activates the highlight. Returning a cell to inactive needs
        /// ActiveItemStates_Inactive.
        /// </summary>
        public void HighlightItem()
        {
            ActiveItemStates_Activated();
        }

        public void ScratchField_Default()
        {
            _scratchField.StateMachine.SendEvent(States.Default);
        }

        public void ScratchField_ScratchAnim()
        {
            _scratchField.StateMachine.SendEvent(States.ScratchAnim);
        }

        public void ScratchField_AutoScratchAnim()
        {
            _scratchField.StateMachine.SendEvent(States.AutoScratchAnim);
        }

        public void ScratchField_Cleaned()
        {
            _scratchField.StateMachine.SendEvent(States.Cleaned);
        }

        public void ActiveItemStates_Inactive()
        {
            _activeItemStates.StateMachine.SendEvent(States.Inactive);
        }

        public void ActiveItemStates_Activated()
        {
            _activeItemStates.StateMachine.SendEvent(States.Activated);
        }

        public void IdleFieldAnim_Default()
        {
            _idleFieldAnim.StateMachine.SendEvent(States.Default);
        }

        public void IdleFieldAnim_Anim()
        {
            _idleFieldAnim.StateMachine.SendEvent(States.Anim);
        }

        public void CollectRewardAnimation_Default()
        {
            _collectRewardAnimation.StateMachine.SendEvent(States.Default);
        }

        public void CollectRewardAnimation_ShowAnim()
        {
            _collectRewardAnimation.StateMachine.SendEvent(States.ShowAnim);
        }

        public void ScratchBtn_Up()
        {
            _scratchBtn.StateMachine.SendEvent(States.Up);
        }

        /// <summary>
        /// The button is looked up from the scene root, while the three animation nodes are found
        /// inside scratchField and the prize holder inside activeItemStates. Parents must therefore
        /// be assigned before their children, and the base call runs last.
        /// </summary>
        protected override void InitializeComponents()
        {
            _scratchField = _sceneObject.FindById<ControlNode>("scratchField");
            _scratchBtn = _sceneObject.FindById<ButtonNode>("scratchBtn");
            _activeItemStates = _scratchField.FindById<ControlNode>("activeItemStates");
            _idleFieldAnim = _scratchField.FindById<ControlNode>("idleFieldAnim");
            _collectRewardAnimation = _scratchField.FindById<ControlNode>("collectRewardAnimation");
            _itemPrizeHolder = _activeItemStates.FindById<ContainerNode>("itemPrizeHolder");
            base.InitializeComponents();
        }
    }
}
