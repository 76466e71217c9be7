/*
 * Runs the random variant of the wild feature. IsRun always returns true, so it runs after any
 * spin that shows its wild, but FeatureAnimation returns at once when the spin won nothing.
 * FeatureAnimation raises the icons above a fading overlay and plays the bell and border state
 * animations around TransformationIcon. It then fades out and restores the draw order. Initialize
 * rearranges scene draw orders once, and the bell follows free spins starting and ending. The base
 * reset at the end of free spins is overridden to do nothing.
 */
namespace TelmeRia.Slot.Slot.Slot92.Wilds
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Shared;
    using TelmeRia.Slot.Components;
    using TelmeRia.Slot.SlotCommon;
    using Monosyne;
    using Monosyne.Actions;
    using Monosyne.Components;
    using Monosyne.Entities;
    using Monosyne.Ext;
    using Monosyne.Scene.V3;
    using ReelsEngine;
    using ReelsEngine.Components;
    using Slots.Common.Utils.Machines;
    using ReelsEngine.V2ToV3Migration;

    // ReSharper disable once InconsistentNaming
    /// <inheritdoc />
    /// <summary>
    /// Случайные дикие фриспины
    /// </summary>
    internal class Slot92RandomWildsComponent : Slot92BaseWildsComponent
    {
        /// <summary>
        /// Offset added to draw orders to lift nodes above their usual layer.
        /// </summary>
        private const int DrawOrderUpper = 100;

        private const string FadeIn = "in";
        private const string FadeOut = "out";

        private ControlNode _bell;

        private ControlNode _iconsAnimHolder;
        private FaderSceneNode _fader;
        private ControlNode _border;

        /// <summary>
        /// Plays the fader's show and hide animations on the game's frame pulse; it is created in
        /// Load because it needs context.Game.
        /// </summary>
        private ActionActivator _activator;
        
        /// <summary>
        /// Icon holder's draw order saved in Initialize and restored after each feature.
        /// </summary>
        private int _iconsNormalDrawOrder;
        /// <summary>
        /// Layer the icon holder moves to during the feature; the fader sits one below it and the
        /// border one above. For example, a border at 10 gives a working order of 110, fader 109
        /// and border 111.
        /// </summary>
        private int _workDrawOrder;

        /// <inheritdoc />
        protected override int WildIndex => Slot92Constants.RandomWildIcons.Item2;

        /// <inheritdoc />
        protected override int OrdinaryIconIndex => Slot92Constants.RandomWildIcons.Item1;

        /// <inheritdoc />
        protected override BeerFestFreeSpinsType FreeSpinsType => BeerFestFreeSpinsType.None;

        /// <inheritdoc />
        protected override bool IsRun(BeerFestFreeSpinsType currentFreeSpinsType) => true;

        /// <inheritdoc />
        protected override void EndOfFreeSpinsOnParamedExited(SpinResponse current, SpinResponse previous)
        {
        }

        /// <inheritdoc />
        public override void Load(LoadContext context)
        {
            base.Load(context);

            _activator = new ActionActivator(context.Game.FramePulse);
        }

        /// <inheritdoc />
        public override void Subscribe()
        {
            base.Subscribe();

            // The bell is told "dis" when a free spin starts and "default" after free spins end.
            GameStateMachine.EndOfFreeSpins.Exited += EndOfFreeSpinsOnExited;
            GameStateMachine.FreeSpin.Entered += FreeSpinOnEntered;
        }

        /// <inheritdoc />
        public override void Initialize()
        {
            base.Initialize();
            
            _bell = SlotScene.BfSearch<ControlNode>("bell");
            _iconsAnimHolder = SlotScene.BfSearch<ControlNode>("anim_icons_holder");
            _border = SlotScene.BfSearch<ControlNode>("top_slot");

            // The bell is lifted once, here, and stays lifted.
            _bell.DrawOrder += DrawOrderUpper;
            _iconsNormalDrawOrder = _iconsAnimHolder.DrawOrder;

            _workDrawOrder = _border.DrawOrder + DrawOrderUpper;
            _border.DrawOrder = _workDrawOrder + 1;
            
            // The fader uses the border's fade-in state duration, so both fade over the same time.
            var duration = _border.FindStateDuration(FadeIn);
            _fader = new FaderSceneNode(SlotScene.Game).WithDuration(duration);
            _fader.DrawOrder = _workDrawOrder - 1;

            // Added as a sibling of the bell and kept hidden until a feature runs.
            _bell.Parent.AddChild(_fader);
            _fader.SetVisibility(false);
            
            AdditionalSound = Sounds.BfSearch<ControlNode>("special_feature").GetSound();
        }

        private void FreeSpinOnEntered()
        {
            _bell.PostStateMachineEvent("dis");
        }

        private void EndOfFreeSpinsOnExited()
        {
            _bell.PostStateMachineEvent("default");
        }

        private void RestoreAfterFeature()
        {
            _fader.SetVisibility(false);
            _iconsAnimHolder.DrawOrder = _iconsNormalDrawOrder;
        }

        /// <inheritdoc />
        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.EndOfFreeSpins.Exited -= EndOfFreeSpinsOnExited;
                GameStateMachine.FreeSpin.Entered -= FreeSpinOnEntered;
            }
        }

        protected override async Task FeatureAnimation(List<Entity> entities, SpinResponse response)
        {
            // A spin without a win plays nothing, even when wild entities were found; Run still
            // releases its awaiter reference after this returns.
            if (CancellationTokenSource.Token.IsCancellationRequested || response.WinAmount == 0)
            {
                return;
            }
            
            // The bell animation starts now but is only awaited at the end, so it plays alongside
            // the fade and the transformation.
            var bellTask = _bell.PostStateMachineEventAsync("anim");
            
            _fader.SetVisibility(true);
            
            // Puts the icon holder between the fader and the border.
            _iconsAnimHolder.DrawOrder = _workDrawOrder;

            AdditionalSound.Play();
            _activator.Action = _fader.GetShowFadeAnimation();
            _activator.Start();
            
            // From here on, every cancellation check undoes the fader and draw-order changes
            // before returning.
            if (CancellationTokenSource.Token.IsCancellationRequested) { RestoreAfterFeature(); return; }

            await _border.PostStateMachineEventAsync(FadeIn);
            
            IconSound?.Play();

            if (CancellationTokenSource.Token.IsCancellationRequested) { RestoreAfterFeature(); return; }

            await TransformationIcon(entities);
            
            // Stops the show animation before the activator switches to the hide animation.
            _activator.Stop();
            _activator.Action = _fader.GetHideFadeAnimation();
            _activator.Start();

            if (CancellationTokenSource.Token.IsCancellationRequested) { RestoreAfterFeature(); return; }

            await _border.PostStateMachineEventAsync(FadeOut);
            
            // An exit here restores the fader and icon draw order without waiting for the bell.
            if (CancellationTokenSource.Token.IsCancellationRequested) { RestoreAfterFeature(); return; }

            await bellTask;
            
            // Same restore as RestoreAfterFeature, done once the bell has finished.
            _fader.SetVisibility(false);
            _iconsAnimHolder.DrawOrder = _iconsNormalDrawOrder;
        }
    }
}
