/*
 * Places Slot205's bug feature animations on the reels and drives their sounds. Initialize must
 * run first, because it indexes every holder by reel and line and looks up the sound nodes the
 * other methods use. GetReelAnimAction takes a control from the pool, attaches it to the matching
 * holder and remembers it. StopAnimations later hides, detaches and returns every remembered
 * control. Dispose disposes both pooled controls and any still on screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils.Machines;

namespace TelmeRia.Slot.Slot.Slot205.Bugs.Animations
{
    internal class Slot205ReelAnimationsController : IDisposable
    {
        private const string AnimHolderPattern = "holder_{0}";
        private const string ReelAnimPattern = "reel_anim_{0}";
        private const string FullStackSoundId = "full_stack_sound";
        private const string JackpotSoundId = "jackpot_sound";
        private const string RingSoundId = "ring_sound";
        private const string DropSoundId = "drop_sound";
        private const string MaxSoundId = "x10_sound";

        private readonly GameComponent _scene;
        private readonly GameComponent _sounds;

        private readonly Slot205ReelAnimationsPool _animationsPool;

        private ControlNode _maxSound;
        private ControlNode _ringSound;
        private ControlNode _dropSound;
        private ControlNode _jackpotSound;
        private SoundPlayerNode _fullStackSound;

        private readonly List<Slot205ReelAnimObject> _reelAnimObjects = new List<Slot205ReelAnimObject>();
        private readonly List<Slot205JackpotAnimationControl> _jackpotAnimations = new List<Slot205JackpotAnimationControl>();
        private readonly List<Slot205MultiplierAnimationControl> _multiplierAnimations = new List<Slot205MultiplierAnimationControl>();

        public Slot205ReelAnimationsController(GameComponent scene, GameComponent sounds, SlotUiControlFactory controlFactory)
        {
            _scene = scene;
            _sounds = sounds;

            // The pool starts with room for five controls of each kind and creates more on demand.
            _animationsPool = new Slot205ReelAnimationsPool(controlFactory, 5);
        }

        public void Initialize()
        {
            var reelAnimObjects = _scene.FindAllByPattern<AbstractNode>(ReelAnimPattern);
            for (var reel = 0; reel < reelAnimObjects.Count; reel++)
            {
                var animHolder = reelAnimObjects[reel].FindAllByPattern<ControlNode>(AnimHolderPattern);
                for (var line = 0; line < animHolder.Count; line++)
                {
                    _reelAnimObjects.Add(new Slot205ReelAnimObject(reel, line, animHolder[line]));
                }
            }

            _maxSound = _scene.FindById<ControlNode>(MaxSoundId);
            _ringSound = _scene.FindById<ControlNode>(RingSoundId);
            _dropSound = _scene.FindById<ControlNode>(DropSoundId);
            _jackpotSound = _scene.FindById<ControlNode>(JackpotSoundId);
            _fullStackSound = _sounds.FindById<AbstractNode>(FullStackSoundId).GetSound();
        }

        public AbstractIntervalAction GetReelAnimAction(Components.RandomFeature.RandomFeatureTriggerInfo<IMultiWheelFeatureItem> resultItem, int multiplierValue)
        {
            var reel = resultItem.Reel;
            var line = resultItem.Line;
            // First throws when no holder is registered for this reel and line, including when
            // Initialize has not run.
            var holder = _reelAnimObjects.First(x => x.Reel == reel && x.Line == line).Holder;

            if (resultItem.Feature.FeatureType == RandomFeatureType.X200)
            {
                var animationColor = Slot205Constants.BugColors[multiplierValue];
                var jackpotAnimation = _animationsPool.GetJackpotAnimation();
                _jackpotAnimations.Add(jackpotAnimation);
                holder.AddChild(jackpotAnimation);

                return resultItem.Line != 3
                    ? jackpotAnimation.ShowDefault(animationColor)
                    : jackpotAnimation.ShowJackpot(animationColor);
            }

            // Every other feature type shows the multiplier value.
            var multiplierAnimation = _animationsPool.GetMultiplierAnimation();
            _multiplierAnimations.Add(multiplierAnimation);
            holder.AddChild(multiplierAnimation);
            return multiplierAnimation.Show(multiplierValue);
        }

        public void StopAnimations()
        {
            // Each control is hidden and detached before going back to the pool, so a reused
            // control starts without a parent.
            _jackpotAnimations.ForEach(animation =>
            {
                animation.Hide();
                animation.Parent.RemoveChild((GameComponent)animation);
                _animationsPool.FreeJackpotAnimation(animation);
            });
            // Cleared after the loop, so a second call finds nothing to release.
            _jackpotAnimations.Clear();

            _multiplierAnimations.ForEach(animation =>
            {
                animation.Hide();
                animation.Parent.RemoveChild((GameComponent)animation);
                _animationsPool.FreeMultiplierAnimation(animation);
            });
            _multiplierAnimations.Clear();
        }

        public void RestartFlySound()
        {
            // Posting off and then on restarts the sound state machine, so the sound plays again
            // even while already on.
            _dropSound.PostStateMachineEvent("off");
            _dropSound.PostStateMachineEvent("on");
        }

        public void RestartMaximizedSound()
        {
            _maxSound.PostStateMachineEvent("off");
            _maxSound.PostStateMachineEvent("on");
        }

        public void RestartJackpotSound()
        {
            _jackpotSound.PostStateMachineEvent("off");
            _jackpotSound.PostStateMachineEvent("on");
        }

        public void EnableRingSound(bool enable)
        {
            _ringSound.PostStateMachineEvent(enable ? "on" : "off");
        }

        public void PlayFullStackSound()
        {
            _fullStackSound.Play();
        }

        public void Dispose()
        {
            // Holders are only forgotten, not disposed, since they are nodes found in the scene.
            _reelAnimObjects.Clear();
            _animationsPool.Dispose();
            _jackpotAnimations.ForEach(animation => animation.Dispose());
            _jackpotAnimations.Clear();
            _multiplierAnimations.ForEach(animation => animation.Dispose());
            _multiplierAnimations.Clear();
        }
    }
}
