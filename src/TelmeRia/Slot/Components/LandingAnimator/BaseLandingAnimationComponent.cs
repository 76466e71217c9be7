/*
 * Drives landing animations for a chosen set of reel engines by keeping one landing animator per
 * engine index and passing events on to each of them. Initialize builds the animators from the
 * multi-engine environment in the same order as the engine index list, and later calls rely on
 * that pairing to map an engine index to its animator. Accelerate clears each animator's
 * stop-pressed flag and StopPressed sets it. Spin responses are forwarded to every animator, and
 * Run stops all landing animations. The generic subclass swaps the animator type by constructing
 * it through reflection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Events.FooterEvents;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.MultiEngine;
using Monosyne.Components;
using ReelsEngine;
using Slots.Common;

namespace TelmeRia.Slot.Components.LandingAnimator
{
    public class BaseLandingAnimationComponent : ListenerSlotComponent, ILandingAnimator, IRunnerComponent,
        IListener<Accelerate>, IListener<StopPressed>
    {
        protected readonly IList<int> _enginesIndexes;
        protected readonly int[] _iconsIds;
        protected readonly bool _playLandingAfterStopPressed;

        protected readonly List<BaseLandingAnimator> _landingAnimators = new List<BaseLandingAnimator>();

        public BaseLandingAnimationComponent(IList<int> enginesIndexes, bool playLandingAfterStopPressed, int[] iconsIds)
        {
            _enginesIndexes = enginesIndexes;
            _playLandingAfterStopPressed = playLandingAfterStopPressed;
            _iconsIds = iconsIds;
        }

        public override void Initialize()
        {
            base.Initialize();

            // The cast throws if the environment is not the multi-engine kind, which is where the
            // engine list and the per-engine responses are read.
            var machineEnvironment = (MultiEngineMachineEnvironment)MachineEnvironment;

            var reelEngines = machineEnvironment.MultiReelEngines.ReelEngines;
            var responseHolder = machineEnvironment.MultiResponseHolder;
            CreateLandingAnimators(reelEngines, responseHolder, machineEnvironment);
        }

        protected virtual void CreateLandingAnimators(ReadOnlyCollection<ReelEngine> reelEngines, MultiEngineResponseHolder responseHolder, MultiEngineMachineEnvironment multiEnvironment)
        {
            foreach (var engineIndex in _enginesIndexes)
            {
                var index = engineIndex;
                // The view-reels getter reads the response holder when it is invoked, not now, so
                // each animator sees the sub-view reels of whatever response is current at that
                // moment.
                var landingAnimator = CreateLandingAnimator(
                    reelEngines[engineIndex], engineIndex, multiEnvironment.GameInfo.gameSubTypeId,
                    () => responseHolder.SubViewReels[index], multiEnvironment.SoundsScene,
                    multiEnvironment.IconModel, _playLandingAfterStopPressed, _iconsIds);

                // Appending in loop order keeps _landingAnimators[i] paired with
                // _enginesIndexes[i], which GetDelayForReel depends on.
                _landingAnimators.Add(landingAnimator);
            }
        }

        protected virtual BaseLandingAnimator CreateLandingAnimator(ReelEngine reelEngine, int engineIndex, int gameSubTypeId, Func<List<List<int>>> viewReelsGetter, GameComponent soundsScene, IIconModel iconModel, bool playLandingAfterStopPressed, int[] iconsIds)
        {
            var result = new BaseLandingAnimator(reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, iconsIds);
            // The sounds scene and icon model go to Initialize rather than the constructor, so the
            // animator is ready only after this call.
            result.Initialize(soundsScene, iconModel);
            return result;
        }

        public override void Unsubscribe()
        {
            _landingAnimators.ForEach(x => x.Unsubscribe());
            base.Unsubscribe();
        }

        public virtual void Handle(Accelerate message)
        {
            // Clears each animator's stop-pressed flag, undoing what a StopPressed message set.
            _landingAnimators.ForEach(x => x.ResetStopPressed());
        }

        public virtual void Handle(StopPressed message)
        {
            _landingAnimators.ForEach(x => x.SetStopPressed());
        }

        public void ProcessResponse(SpinResponse current, SpinResponse previous)
        {
            _landingAnimators.ForEach(x => x.ProcessResponse(current, previous));
        }

        public virtual int GetDelayForReel(int engineIndex, int reelIndex)
        {
            // Example: with engine indexes {2, 5}, engine 5 is at position 1 and uses the second
            // animator, while engine 3 is not handled and gets a delay of 0.
            var index = _enginesIndexes.IndexOf(engineIndex);
            if (index < 0)
            {
                return 0;
            }

            return _landingAnimators[index].GetDelayForReel(engineIndex, reelIndex);
        }

        public int GetSlotStopDelay()
        {
            // Returns the largest stop delay across this component's animators. An empty engine
            // list makes Max throw.
            return _landingAnimators.Max(x => x.GetSlotStopDelay());
        }

        public virtual void Run(Awaiter<bool> awaiter)
        {
            // Only stops the animations. The awaiter is not touched, so the caller does not wait
            // on this component.
            _landingAnimators.ForEach(x => x.StopAllLandingAnimations());
        }
    }
    
    /// <summary>
    /// Creates animators of type TLandingAnimator instead of BaseLandingAnimator. That type needs a
    /// public constructor whose parameters match the array from GetParameters, or CreateInstance
    /// throws.
    /// </summary>
    internal class BaseLandingAnimationComponent<TLandingAnimator> : BaseLandingAnimationComponent where TLandingAnimator : BaseLandingAnimator
    {
        public BaseLandingAnimationComponent(IList<int> enginesIndexes, bool playLandingAfterStopPressed, params int[] iconsIds)
            : base(enginesIndexes, playLandingAfterStopPressed, iconsIds)
        {
        }

        protected override BaseLandingAnimator CreateLandingAnimator(ReelEngine reelEngine, int engineIndex,
            int gameSubTypeId,
            Func<List<List<int>>> viewReelsGetter, GameComponent soundsScene,
            IIconModel iconModel, bool playLandingAfterStopPressed, int[] iconsIds)
        {
            var parameters = GetParameters(reelEngine, engineIndex, gameSubTypeId,
                viewReelsGetter, soundsScene, iconModel, playLandingAfterStopPressed, iconsIds);

            var landingAnimator = Activator.CreateInstance(typeof(TLandingAnimator), parameters) as TLandingAnimator;
            landingAnimator.Initialize(soundsScene, iconModel);
            return landingAnimator;
        }

        protected virtual object[] GetParameters(ReelEngine reelEngine, int engineIndex, int gameSubTypeId,
            Func<List<List<int>>> viewReelsGetter, GameComponent soundsScene,
            IIconModel iconModel, bool playLandingAfterStopPressed, int[] iconsIds)
        {
            // This order must match the TLandingAnimator constructor. Overrides can change the
            // array for animators with other signatures.
            return new object[]
            {
                reelEngine, engineIndex, gameSubTypeId,
                viewReelsGetter, playLandingAfterStopPressed, iconsIds
            };
        }
    }
}
