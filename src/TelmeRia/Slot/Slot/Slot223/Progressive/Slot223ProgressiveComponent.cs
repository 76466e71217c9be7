/*
 * Drives the quest panels and their background for slot 223. Initialize finds the scene nodes,
 * builds a GameQuestManager and seeds it from the start-game response. Free-spin start and end
 * transitions and progressive bonus completion each reload quest info from the current response
 * and reinitialise the manager in the matching layout. Quest changes and the free-spin transitions
 * repost the background state after a reset to "default". Outside free spins, Run lets the spin
 * flow wait on the manager's asynchronous update.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.Slot.Slot223.Progressive.Quest;
using TelmeRia.Slot.SlotCommon.Slot223;
using Monosyne;
using Monosyne.Events;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot223.Progressive
{
    internal class Slot223ProgressiveComponent : ListenerSlotComponent, 
        IListener<Slot223Events.QuestChanged>, 
        IListener<SlotEvents.ProgressiveBonusCompleted>,
        IRunnerComponent
    {
        private readonly Slot223Config _slotConfig;
        private GameQuestManager _questManager;
        private AbstractNode _questsBg;
        /// <summary>
        /// Used by the quest-change handler and by Run to tell whether free spins are active.
        /// </summary>
        private readonly IActivityEngineDetector _fsDetector = new FreeSpinsActivityEngineDetector();

        public Slot223ProgressiveComponent(Slot223Config slotConfig)
        {
            _slotConfig = slotConfig;
        }
        
        public override void Initialize()
        {
            base.Initialize();
            _questsBg = MachineEnvironment.SlotScene.FindById<AbstractNode>("challenge_bg");
            var questLeftScene = MachineEnvironment.SlotScene.FindById<AbstractNode>("challenge_feature_left");
            var questRightScene = MachineEnvironment.SlotScene.FindById<AbstractNode>("challenge_feature_right");
            // Initialize must run before any handler, since every handler uses _questManager and
            // most use _questsBg.
            _questManager = new GameQuestManager(_slotConfig, MachineEnvironment.EventAggregator, MachineEnvironment.Game.FramePulse, MachineEnvironment.SlotScene, questLeftScene, questRightScene);
            _questManager.InitQuestInfo(StartGameResponse);
            // Quests start in the free-spin layout when the game resumes inside a scatter or with
            // free spins left.
            _questManager.Init(StartGameResponse.IsScatter || StartGameResponse.FreeSpins.Count > 0);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.ScatterToFreeSpin.Triggered += OnFreeSpinsStarted;
            GameStateMachine.EndFreeSpinToIdle.Triggered += OnFreeSpinsEnded;
        }

        public override void Unsubscribe()
        {
            // Guards against Unsubscribe running when no state machine was assigned.
            if (GameStateMachine != null)
            {
                GameStateMachine.ScatterToFreeSpin.Triggered -= OnFreeSpinsStarted;
                GameStateMachine.EndFreeSpinToIdle.Triggered -= OnFreeSpinsEnded;
            }
            base.Unsubscribe();
        }

        public void Handle(Slot223Events.QuestChanged e)
        {
            // Reset to default first so the next state is always entered from a known one.
            _questsBg.PostStateMachineEvent("default");
            // The regular background is picked by quest index outside free spins, and by game
            // stage during them.
            if (!_fsDetector.IsActive(null, LastResponse, PreviousResponse))
            {
                // The event's QuestIndex indexes the config array directly, so it must lie within
                // RegularGameQuestBgStates; index 1 posts RegularGameQuestBgStates[1].
                _questsBg.PostStateMachineEvent(_slotConfig.Slot.RegularGameQuestBgStates[e.QuestIndex]);
                return;
            }
            _questsBg.PostStateMachineEvent(GetSuperFsBgState());
        }

        public void Handle(SlotEvents.ProgressiveBonusCompleted e)
        {
            // Reloads the quest data and returns to the regular layout; the background is left as
            // it was.
            _questManager.UpdateQuestInfo(CurrentResponse);
            _questManager.Init(false);
        }

        private void OnFreeSpinsStarted(Event e)
        {
            // Quest info is refreshed before Init so the free-spin layout is built from current
            // data.
            _questManager.UpdateQuestInfo(CurrentResponse);
            _questManager.Init(true);
            _questsBg.PostStateMachineEvent("default");
            _questsBg.PostStateMachineEvent(GetSuperFsBgState());
        }

        private void OnFreeSpinsEnded(Event e)
        {
            _questManager.UpdateQuestInfo(CurrentResponse);
            _questManager.Init(false);
            _questsBg.PostStateMachineEvent("default");
            // Uses the manager's CurrentQuestIndex after the refresh above, not an event-supplied
            // index.
            _questsBg.PostStateMachineEvent(GetRegularFsBgState());
        }

        private string GetRegularFsBgState()
        {
            return _slotConfig.Slot.RegularGameQuestBgStates[_questManager.CurrentQuestIndex];
        }
        
        private string GetSuperFsBgState()
        {
            // The last response's GameStage selects the state; stage 2 posts
            // SuperFreeSpinsQuestBgStates[2].
            return _slotConfig.Slot.SuperFreeSpinsQuestBgStates[LastResponse.GameStage];
        }

        /// <summary>
        /// Skipped during free spins; the awaiter reference is held only while the quest update
        /// runs, so the spin flow waits for it.
        /// </summary>
        public async void Run(Awaiter<bool> awaiter)
        {
            // Returning here never references the awaiter, so the spin flow does not wait during
            // free spins.
            if (_fsDetector.IsActive(null, CurrentResponse, PreviousResponse))
                return;
            _questManager.UpdateQuestInfo(CurrentResponse);
            // The reference is added only after the synchronous refresh, and released once
            // UpdateAsync completes.
            awaiter.AddRef();
            await _questManager.UpdateAsync(CurrentResponse);
            awaiter.Release();
        }
    }
}
