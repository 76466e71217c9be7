/*
 * Plays a fast-cash animation over each reel that landed the fast-cash icon, but only outside free
 * spins. Run checks the free-spins detector and asks the helper for the reels, then builds one
 * sequence: all horn objects show in parallel with the activation sound, each counts its win up
 * from zero, and then all hide. The awaiter is held until the action provider finishes, and the
 * provider pauses while the game scene is inactive. Initialize must run before Run, because it
 * sets the provider, holder, symbol size, sound and icon price.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Slot.Common.Denomination;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.Slot.Slot125;
using TelmeRia.Slot.SlotCommon.Slot196;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot196.FastCash
{
    internal class Slot196FastCashReelComponent : SlotComponent, IRunnerComponent
    {
        private readonly Slot196Config _config;
        /// <summary>
        /// Pool of loaded horn objects, grown on demand and reused by index across spins; it never
        /// shrinks.
        /// </summary>
        private readonly List<GameComponent> _wildObjects = new List<GameComponent>();

        private const string FastCashScenePath = "slot/horn.object";

        private readonly IActivityEngineDetector _detector = new FreeSpinsActivityEngineDetector();
        private Slot125ActionActivatorProvider _actionActivatorProvider;
        private GameComponent _wildHolder;
        private Vector2D _symbolSize;
        /// <summary>
        /// Paytable price of the fast-cash price icon, multiplied by the current bet feature value
        /// when animating.
        /// </summary>
        private double _fastCashWinAmount;
        private ISoundPlayerWrapper _activateSound;
        private IResourceFactory _resourceFactory;

        public Slot196FastCashReelComponent(Slot196Config config)
        {
            _config = config;
        }

        public override void Initialize()
        {
            base.Initialize();
            _actionActivatorProvider = new Slot125ActionActivatorProvider(MachineEnvironment.Game.FramePulse);
            _wildHolder = MachineEnvironment.SlotScene.FindById("horn_holder");
            _symbolSize = MachineEnvironment.ReelEngine.ReelConfig.SymbolSize;
            _activateSound = Shared.Utils.GetSoundWrapper(MachineEnvironment.SoundsScene.FindById("horn_sound"));
            var paytable = MachineEnvironment.ResponseWrapper.GameResponse.payTable;
            _fastCashWinAmount = DenominationHelper.GetIconPrice(paytable, _config.FastCash.FastCashPriceIconId);
            _resourceFactory = MachineEnvironment.ResourceFactory;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;
            base.Unsubscribe();
        }

        private void OnActiveChanged(GameComponent pulser)
        {
            // Pauses the provider while the scene is inactive and resumes it when the scene
            // becomes active again.
            _actionActivatorProvider?.Pause(!pulser.Active);
        }

        private void LoadWildObject()
        {
            var wildObject = Shared.Utils.Load(_resourceFactory, FastCashScenePath);
            _wildHolder.AddChild(wildObject);
            _wildObjects.Add(wildObject);
        }
        
        private AbstractIntervalAction CreateAnimationActions(List<int> reels)
        {
            // Loads only the shortfall: with 2 pooled objects and 3 reels, one more is loaded.
            // Extra pooled objects stay unused for this spin.
            while (_wildObjects.Count < reels.Count)
            {
                LoadWildObject();
            }

            var showAnimations = new List<AbstractIntervalAction>();
            var hideAnimations = new List<AbstractIntervalAction>();

            var counterAnimations = new List<AbstractIntervalAction>();

            // For example, a price of 50 and a feature value of 2 gives 100, shown by every horn.
            var winAmount = _fastCashWinAmount * MachineEnvironment.BetManager.Feature.Value;

            for (int i = 0; i < reels.Count; i++)
            {
                var reel = reels[i];

                var wildObject = _wildObjects[i];
                // Places the horn at the reel's column, so reel 3 with a 200-wide symbol gives x =
                // 600; y stays 0.
                wildObject.GetTransformModel().Position = new Vector2D(_symbolSize.X * reel, 0);

                showAnimations.Add(wildObject.GetAnimation("show1"));
                hideAnimations.Add(wildObject.GetAnimation("hide"));

                var counterAnimation = wildObject.GetAnimation("show2");
                var winCounter = wildObject.FindById("digital_txt");
                // Interpolates linearly from 0 to the win over the show2 clip's duration and is
                // paired with that clip in the same parallel group.
                var animation = new InterpolateIntervalAction<double>().WithParameters(
                    counterAnimation.DurationInMilliseconds, 0, winAmount, Monosyne.Utils.MathHelper.LinearInterpolation);
                animation.ValueChange += x =>
                {
                    // Intermediate values are rounded to whole numbers; the Done handler writes
                    // the exact amount so the counter ends on the precise win.
                    winCounter.GetFormattedTextLine().Text = Math.Round(x).ToCommaSeparatedString();
                    Shared.Utils.FixTextScale(winCounter);
                };
                animation.Done += () =>
                {
                    winCounter.GetFormattedTextLine().Text = winAmount.ToCommaSeparatedString();
                    Shared.Utils.FixTextScale(winCounter);
                };
                counterAnimations.Add(animation);
                counterAnimations.Add(counterAnimation);
            }

            // The sound joins the show group, so it starts together with the show animations.
            showAnimations.Add(Shared.Utils.GetPlaySoundAnimation(_activateSound));

            return new SequenceInterval(
                new ParallelInterval(showAnimations),
                new ParallelInterval(counterAnimations),
                new ParallelInterval(hideAnimations));
        }

        public void Run(Awaiter<bool> awaiter)
        {
            // Fast cash does not play while free spins are active, the opposite of the random-wild
            // check.
            if (_detector.IsActive(null, CurrentResponse, PreviousResponse))
            {
                return;
            }

            var reels = Slot196Helper.GetFastCashReels(CurrentResponse, _config.FastCash.FastCashIconId);
            if (reels.Count == 0)
            {
                return;
            }

            // AddRef before starting keeps the awaiter held until the provider's completion
            // callback releases it; the early returns leave it untouched.
            awaiter.AddRef();
            var anims = CreateAnimationActions(reels);

            _actionActivatorProvider.StartAction(anims, () => awaiter.Release());
        }
    }
}
