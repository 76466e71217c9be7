/*
 * Wraps the scene nodes for the super wheel button, its indicator child and the wheel activation
 * sound. Each node is looked up lazily on first use, so the screen can be built before the scene
 * is available, but the scene must exist by then. IsIndicatorEnabled records the last enable or
 * disable call made here, not the node's own state. Win and sound playback return tasks tied to
 * the caller's token.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared;
using TelmeRia.Slot.Scene;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Helpers;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot277.AverageBet
{
    public class Slot277AverageBetIndicatorScreen
    {
        private const string SuperWheelButtonId = "btn_super_wheel";
        private const string SuperWheelIndicatorId = "super_wheel_indicator";
        private readonly Lazy<ButtonNode> _superWheelButton;
        private readonly Lazy<AbstractNode> _superWheelIndicator;
        private readonly Lazy<SoundNode> _indicatorActivateSound;

        private readonly IFramePulse _framePulse;
        private readonly IStageHolder _stageHolder;

        public bool IsIndicatorEnabled { get; private set; }

        /// <summary>
        /// Handlers are attached directly to the button's Clicked event, so subscribing resolves
        /// the button node.
        /// </summary>
        public event Action OnIndicatorClicked
        {
            add { _superWheelButton.Value.Clicked += value; }
            remove { _superWheelButton.Value.Clicked -= value; }
        }

        public Slot277AverageBetIndicatorScreen(ISlotSceneProvider slotSceneProvider, IFramePulse framePulse, IStageHolder stageHolder)
        {
            _framePulse = framePulse;
            _stageHolder = stageHolder;
            _superWheelButton = new Lazy<ButtonNode>(() => slotSceneProvider.SlotScene.FindById<ButtonNode>(SuperWheelButtonId));
            // The indicator is searched beneath the button node, so resolving it also resolves the
            // button.
            _superWheelIndicator = new Lazy<AbstractNode>(() => _superWheelButton.Value.FindById<AbstractNode>(SuperWheelIndicatorId));

            // This takes the first SoundNode child of "wheel_activation"; FirstOrDefault yields
            // null if that node has no sound child.
            _indicatorActivateSound = new Lazy<SoundNode>(() => slotSceneProvider.SoundScene
                .FindById<ControlNode>("wheel_activation")
                .GetChildren()
                .OfType<SoundNode>()
                .FirstOrDefault());
        }

        public void EnableIndicator()
        {
            // The flag changes only after the state machine event is posted.
            _superWheelIndicator.Value.PostStateMachineEvent("enable");
            IsIndicatorEnabled = true;
        }

        public void DisableIndicator()
        {
            _superWheelIndicator.Value.PostStateMachineEvent("disable");
            IsIndicatorEnabled = false;
        }

        public Task PlayActivateSoundAsync(CancellationToken token)
        {
            return _framePulse.StartActionAsync(Utils.GetPlaySoundAnimation(_indicatorActivateSound.Value), token);
        }

        public Task IndicatorWinAnimationAsync(CancellationToken token)
        {
            // The returned task stops waiting as soon as the token is cancelled.
            return _superWheelIndicator.Value.PostStateMachineEventAsync("win", token).WithCancellation(token);
        }
    }
}
