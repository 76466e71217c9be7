using System;
using System.Collections.Generic;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot175
{
    internal class Slot175LandingAnimationComponent<TLandingAnimator> : BaseSingleLandingAnimationComponent<TLandingAnimator>,
        IListener<Slot175NudgingEvent> where TLandingAnimator : BaseLandingAnimator
    {
        private SoundPlayerNode _volcanoFrameLandingSound;
        /// <summary>
        /// Filled in reel order by Initialize, so a reel index selects its frame directly.
        /// </summary>
        private readonly List<ControlNode> _volcanoBorders = new List<ControlNode>();
        /// <summary>
        /// Reels nudged this spin; only membership is checked, so duplicates are harmless.
        /// </summary>
        private readonly List<int> _nudgedReels = new List<int>();

        public Slot175LandingAnimationComponent(bool playLandingAfterStopPressed, params int[] iconsIds) :
            base(playLandingAfterStopPressed, iconsIds)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            var scene = MachineEnvironment.SlotScene.FindById<AbstractNode>("volcano_frames");
            _volcanoFrameLandingSound = MachineEnvironment.SoundsScene.FindById<SoundPlayerNode>("volcano_frame_landing");
            for (int i = 0; i < MachineEnvironment.ReelConfig.ReelCount; i++)
            {
                _volcanoBorders.Add(scene.FindById<ControlNode>($"reel_{i}"));
            }
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.MakeRequest.Entering += OnSlotsAccelerated;
            _landingAnimators.ForEach(x => x.OnLandingStarted += OnLandingStarted);
        }

        public override void Unsubscribe()
        {
            // GameStateMachine may be null here, so removing the handler is guarded.
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.Entering -= OnSlotsAccelerated;
            }

            _landingAnimators.ForEach(x => x.OnLandingStarted -= OnLandingStarted);
            base.Unsubscribe();
        }

        private void OnSlotsAccelerated()
        {
            _nudgedReels.Clear();
            Handle(new Accelerate());
        }

        public void Handle(Slot175NudgingEvent message)
        {
            _nudgedReels.Add(message.Reel);
        }

        private void OnLandingStarted(int engineIndex, int reelIndex, int lineIndex, int iconId)
        {
            if (_nudgedReels.Contains(reelIndex) || lineIndex != 1)
            {
                return;
            }

            // Stopped before playing, so each qualifying landing restarts the sound.
            _volcanoFrameLandingSound.Stop();
            _volcanoFrameLandingSound.Play();
            _volcanoBorders[reelIndex].PostStateMachineEvent("landing");
        }
    }
}
