/*
 * Builds the animation that runs during free spins when the current spin response holds icons of
 * the first key in ElephantSwapMap. Each such icon plays its "transition" animation and then has
 * its drawable set to the first value of that map. A hit sound follows, then the progress panel is
 * updated and the fake reels are refreshed. The reel engine, the transition length and both sounds
 * are resolved lazily on first use. GetSwapActions is the entry point. It asks the data provider
 * for the progress id, which overwrites the provider's remembered previous id, so a second call
 * for the same spin reports zero steps passed.
 */
namespace TelmeRia.Slot.Slot.Slot270.SwapIconsFeature
{
    using Configs;
    using Core.BaseGame;
    using Core.Conditions;
    using Core.ReelNetAPI;
    using global::ReelsEngine;
    using global::ReelsEngine.Components;
    using global::ReelsEngine.V2ToV3Migration;
    using Monosyne.Actions;
    using Monosyne.Actions.Interval;
    using Shared;
    using Shared.Slot.FakeReels;
    using Shared.Slot.MultiEngine;
    using Slots.Common.Utils.Machines;
    using Scene;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal class Slot270SwapIconsController
    {
        private readonly Slot270SwapIconsFeatureConfig _swapConfig;
        private readonly Slot270SwapIconsFeatureDataProvider _swapDataProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IConditionProvider _conditionProvider;
        private readonly Slot270SwapIconsFeaturePanelController _featurePanelController;
        private readonly Slot270FreeSpinsModeIdConfig _modeIdConfig;
        private readonly IFakeReelsController _fakeReelsController;
        /// <summary>
        /// Only the first engine of the multi-reel engine is used, and it is not looked up until an
        /// action first needs it.
        /// </summary>
        private readonly Lazy<Core.ReelEngine> _reelEngine;
        /// <summary>
        /// Length in milliseconds of the "transition" action of the icon used as the first map key.
        /// It becomes the wait between starting the animations and swapping the icons.
        /// </summary>
        private readonly Lazy<int> _transitionDelay;
        /// <summary>
        /// Found by id in the sound scene. The flash-light hit sound below is found in the slot
        /// scene instead.
        /// </summary>
        private readonly Lazy<Monosyne.Scene.V3.SoundPlayerNode> _iconTransitionSound;
        private readonly Lazy<Monosyne.Scene.V3.SoundPlayerNode> _flashLightHitSound;


        /// <summary>
        /// Evaluates the "IsFreeSpins" condition afresh on every read.
        /// </summary>
        private bool IsInFreeSpins => _conditionProvider.GetCondition<ICondition>("IsFreeSpins").IsSatisfied();

        /// <summary>
        /// Each read builds a new play action from the cached sound node.
        /// </summary>
        private AbstractIntervalAction PlayIconTransitionSound => _iconTransitionSound.Value.GetPlaySoundAnimation();
        private AbstractIntervalAction PlayFlashLightHitSound => _flashLightHitSound.Value.GetPlaySoundAnimation();

        
        public Slot270SwapIconsController(Slot270SwapIconsFeatureConfig swapConfig,
                                                Slot270SwapIconsFeatureDataProvider swapDataProvider,
                                                IResponseProvider<SpinResponse> responseProvider,
                                                IMultiReelEngine multiReelEngine,
                                                IConditionProvider conditionProvider,
                                                Slot270SwapIconsFeaturePanelController featurePanelController,
                                                IIconModel iconModel,
                                                ISlotSceneProvider slotSceneProvider,
                                                Slot270FreeSpinsModeIdConfig modeIdConfig,
                                                IFakeReelsController fakeReelsController)
        {
            _swapConfig = swapConfig;
            _swapDataProvider = swapDataProvider;
            _responseProvider = responseProvider;
            _conditionProvider = conditionProvider;
            _featurePanelController = featurePanelController;
            _modeIdConfig = modeIdConfig;
            _fakeReelsController = fakeReelsController;

            _reelEngine = new Lazy<Core.ReelEngine>(() => multiReelEngine.ReelEngines.First());
            _transitionDelay = new Lazy<int>(() => (int)iconModel.Icon(_swapConfig.ElephantSwapMap.Keys.First())
                .GetActions()["transition"].DurationInMilliseconds);
            _iconTransitionSound = new Lazy<Monosyne.Scene.V3.SoundPlayerNode>(() => slotSceneProvider
                .SoundScene.FindById<Monosyne.Scene.V3.AbstractNode>("icon_2_transition_sound").GetSound());
            _flashLightHitSound = new Lazy<Monosyne.Scene.V3.SoundPlayerNode>(() => slotSceneProvider
                .SlotScene.FindById<Monosyne.Scene.V3.AbstractNode>("win_sound").GetSound());
        }

        /// <summary>
        /// Returns a zero-length empty action outside free spins or when no matching icon landed.
        /// Otherwise it returns one sequence: swap the icons, play the hit sound, update the panel,
        /// refresh the fake reels.
        /// </summary>
        public AbstractIntervalAction GetSwapActions()
        {
            if (!IsInFreeSpins)
            {
                return new EmptyIntervalAction(0f);
            }

            var flyingFireIcons = _responseProvider.Current.FindIcons(_swapConfig.ElephantSwapMap.Keys.First());

            if (flyingFireIcons.Count == 0)
            {
                return new EmptyIntervalAction(0f);
            }

            // The provider stores this id as its new previous id, so stepsPassed is the change
            // since the last query. For example, previous 1 and now 3 gives stepsPassed 2.
            var currentProgressId = _swapDataProvider.GetCurrentProgressId(out var stepsPassed);
            // The panel action is built now, so it carries progress values read before any
            // animation plays.
            var updateProgressPanelAction = GetUpdateProgressPanelAction(currentProgressId, stepsPassed, flyingFireIcons);
            var updateReelsActions = GetSwapIconsAction();
            // Runs last so the fake reels are rebuilt from entities whose drawables the swap has
            // already changed.
            var updateFakeReels = new FuncIntervalAction(() => _fakeReelsController.UpdateFakeReels());

            return new SequenceInterval(updateReelsActions, PlayFlashLightHitSound, updateProgressPanelAction, updateFakeReels);
        }

        /// <summary>
        /// Searches the response again for the same icon key, so it can also be used on its own.
        /// Each found position maps to the stopped entity at that reel and line.
        /// </summary>
        private AbstractIntervalAction GetSwapIconsAction()
        {
            var flyingFireIcons = _responseProvider.Current.FindIcons(_swapConfig.ElephantSwapMap.Keys.First());

            if (flyingFireIcons.Count == 0)
            {
                return new EmptyIntervalAction(0f);
            }

            var swapSequence = new List<FuncIntervalAction>();
            var transitionList = new List<FuncIntervalAction>();

            foreach (var icon in flyingFireIcons)
            {
                // Index of the DrawableIndex component; writing it on an entity changes which icon
                // that entity draws.
                var drawIndex = _reelEngine.Value.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
                var entity = _reelEngine.Value.GetStopedEntity(icon.Reel, icon.Line);

                // The foreach variable is scoped per iteration in C#, so each lambda captures its
                // own entity.
                transitionList.Add(new FuncIntervalAction(() => _reelEngine.Value.StartAnimation(entity, "transition")));
                // Every matching icon gets the value of the first map entry, whatever other
                // entries the map holds.
                swapSequence.Add(new FuncIntervalAction(() => entity.Set(drawIndex, _swapConfig.ElephantSwapMap.First().Value)));
            }

            // Sized to the transition animation so the drawable changes only after the animation
            // has had time to finish.
            var delay = new EmptyIntervalAction(_transitionDelay.Value);

            // Order: the transition sound, then all transitions at once, then the wait, then all
            // swaps at once.
            return new SequenceInterval(PlayIconTransitionSound,
                                        new ParallelInterval(transitionList),
                                        delay,
                                        new ParallelInterval(swapSequence));
        }       

        /// <summary>
        /// Gathers the current progress, the remainder to the next step and the mode-adjusted
        /// progress from the data provider, then hands them to the panel controller.
        /// IsProgressCompleted is read once here, while the action is built.
        /// </summary>
        private AbstractIntervalAction GetUpdateProgressPanelAction(int currentProgressId,
                                                                            int stepsPassed,
                                                                            IList<Core.BaseGame.IconIndex> flyingFireIcons)
        {
            var currentProgress = _swapDataProvider.GetCurrentProgress();
            var remainToReachProgress = _swapDataProvider.GetRemainToReachProgress(currentProgressId, currentProgress);
            var correctProgress = _swapDataProvider.GetCorrectProgress(currentProgress);
            return _featurePanelController.UpdateFeaturePanel(correctProgress,
                                                                        currentProgressId,
                                                                        remainToReachProgress,
                                                                        stepsPassed,
                                                                        flyingFireIcons,
                                                                        _swapDataProvider.IsProgressCompleted);
        }
    }
}
