/*
 * One farm bed in the Slot185 store, built on Slot163CardInfo. InitComponent must run before the
 * other members, because it finds by id the reward text, crop button, progress bar, progress value
 * and counter nodes they use. SetProgress chooses the bar's event and the bed's state from the
 * progress state and currency type, and stores the idle state name. When CanAnimIdle is false,
 * StartIdleState later posts that stored name. RunCollectAndRestoreFlow chains two one-shot state
 * callbacks that end in an optional finish action. The crop button sends clicks to the subscribed
 * action and also disables itself.
 */
using System;
using TelmeRia.Shared.Slot.SlotMarket;
using TelmeRia.Slot.Slot.Slot163.MonsterBook;
using TelmeRia.Slot.Slot.Slot185.FarmMarket;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Renderers;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.UI;
using Monosyne.Ext.Utils;

namespace TelmeRia.Slot.Slot.Slot185.FarmMarket.Farm
{
    public class Slot185FarmPageItem : Slot163CardInfo
    {
        private readonly ControlNode _defaultIdleSound;
        private ButtonNode _cropButton;
        private ControlNode _progressBar;
        private ProgressBarNode _progress;
        private ContainerNode _counter;
        private ITextRenderer _rewardText;
        /// <summary>
        /// Set only by SetProgress. It holds the state that StartIdleState posts when CanAnimIdle
        /// is false.
        /// </summary>
        private string _idleSateName;

        public ButtonNode Button { get; }

        public Slot185FarmPageItem(int id, ButtonNode button, ControlNode defaultIdleSound)
            : base(id)
        {
            _defaultIdleSound = defaultIdleSound;

            Button = button;
        }

        public override void InitComponent(ControlNode rootSceneObject)
        {
            base.InitComponent(rootSceneObject);
            _rewardText = GetRewardText(rootSceneObject);
            _cropButton = RootSceneObject.FindById<ButtonNode>("crop_btn");
            _progressBar = RootSceneObject.FindById<ControlNode>("progress_bar");
            _progress = RootSceneObject.FindById<ProgressBarNode>("progress");
            _counter = RootSceneObject.FindById<ContainerNode>("veggie_counter");
        }

        public void SetRewardText(string reward)
        {
            _rewardText.Text = reward;
        }

        public void SetProgress(FarmPageItemProgress progressState, FarmCurrencyType type, int progress,
            bool progressAnimWasShowed)
        {
            // When the bed is ready to crop, only "crop" is posted and the progress value is left
            // as it was.
            if (progressState == FarmPageItemProgress.ReadyToCrop)
            {
                _progressBar.PostStateMachineEvent("crop");
            }
            else
            {
                _progressBar.PostStateMachineEvent("show");
                // Progress is read on a 0–100 scale; for example, 45 sets the bar value to 0.45.
                _progress.Numeric.Value = progress / 100f;
            }

            // Example with type string "T": progress state 2 gives "T_2" and idle name "T_2_idle",
            // and a state whose numeric value is 0 or less gives "T" with no suffix.
            var stateName = type.String() + (progressState > 0 ? "_" + (int) progressState : "");
            _idleSateName = stateName + "_idle";
            if (progressAnimWasShowed)
            {
                // Only the posted state takes the "_end" suffix; the stored idle name never does.
                stateName += "_end";
            }

            PostItemSideStateMachineEvent(stateName);
        }

        public void RunCollectAndRestoreFlow(string cardType, Action onFinishAction = null)
        {
            // The handler is attached to "<cardType>_3" before the event is posted below, so the
            // state's Done cannot fire before anything is listening.
            AbstractState state = ItemSide.StateMachine.FindStateById(cardType + "_3");
            EventUtils.SubscribeFireOnceEvent(
                handler => state.EnterAction.Done += handler,
                handler => state.EnterAction.Done -= handler,
                () =>
                {
                    _counter.Hidden = false;
                    // Then the root "restore" state is handled the same way: subscribe once, then
                    // post the event, so onFinishAction runs after restore's enter action is done.
                    state = RootSceneObject.StateMachine.FindStateById("restore");
                    EventUtils.SubscribeFireOnceEvent(
                        handler => state.EnterAction.Done += handler,
                        handler => state.EnterAction.Done -= handler,
                        () => { onFinishAction?.Invoke(); });
                    RootSceneObject.PostStateMachineEvent("restore");
                });
            PostItemSideStateMachineEvent(cardType + "_3");
        }

        public override void StartIdleState()
        {
            if (CanAnimIdle)
            {
                // Idle animation and idle sound are posted together; the sound node is shared by
                // every bed on the page.
                PostItemStateMachineEvent("idle");
                _defaultIdleSound.PostStateMachineEvent("idle");
            }
            else
            {
                PostItemSideStateMachineEvent(_idleSateName);
            }
        }

        public override void StopIdleState()
        {
        }

        protected override void SubscribeClickAction(Action action)
        {
            base.SubscribeClickAction(action);
            // The bed's own handler is added before the caller's action, so a click sets the
            // button to "off" and disables it before the action runs.
            _cropButton.Clicked += OnCropButtonClicked;
            _cropButton.Clicked += action;
        }

        protected override void UnSubscribeClickAction(Action action)
        {
            base.UnSubscribeClickAction(action);
            // Must remove exactly what SubscribeClickAction added, with the same action instance.
            _cropButton.Clicked -= OnCropButtonClicked;
            _cropButton.Clicked -= action;
        }

        private void OnCropButtonClicked()
        {
            // Nothing in this class turns Disabled off again, so the button stays disabled after
            // the first click.
            _cropButton.PostStateMachineEvent("off");
            _cropButton.Disabled = true;
        }

        protected override ITextRenderer GetPriceText(ControlNode rootSceneObject)
        {
            // The price is shown in the "drop_counter" text node.
            return rootSceneObject.FindById<AbstractTextRendererNode>("drop_counter").TextRenderer;
        }
        
        protected override ControlNode GetItemSide(ControlNode rootSceneObject)
        {
            return rootSceneObject.FindById<ControlNode>("vegetable_type");
        }

        protected override AbstractNode GetFlyHolder(ControlNode rootSceneObject)
        {
            return rootSceneObject.FindById<AbstractNode>("fly_holder");
        }

        private ITextRenderer GetRewardText(ControlNode rootSceneObject)
        {
            return rootSceneObject.FindById<AbstractTextRendererNode>("crop_amount").TextRenderer;
        }
    }
}
