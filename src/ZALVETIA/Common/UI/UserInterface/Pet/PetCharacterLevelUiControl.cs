/*
 * Drives a leveled pet character scene object through two state machines: a spine-root machine for
 * animation clips and a moods machine for the pet's mood. SetMoodStateAsync maps a PetMood to a
 * moods event. FeedPetAsync builds on it by waiting for the scene to raise feedCompleted before
 * its task finishes. The pending feed is kept in _taskSource, which FeedPetAsync and Dispose
 * share, so disposing the control cancels a feed that is still being awaited. InitializeComponents
 * has to have found both nodes before any of the event helpers run.
 */
using System;
using System.Threading.Tasks;
using System.Threading;
using Slots.Common.API.Model;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Slots.Common.API.Model.Pet;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Events.Filters;
using Monosyne.Ext;
using Slots.Common;
using ZALVETIA.Common.UI.UserInterface.PetCommon.WashMe;
using Monosyne.Components;
using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.UI.UserInterface.Pet
{
    [DynamicSceneResource("{Pet}/Character/petLevel{1}.object")]
    [NotUniquePerMoment]
    public class PetCharacterLevelUiControl : UiControl, IPetCharacter
    {
        public UiControl UiControl => this;
        /// <summary>
        /// This reads the moods machine, so it is true only while that machine is in sleepState,
        /// whatever clip the spine root is playing.
        /// </summary>
        public bool IsSleeping => _petMoods.IsInState(States.SleepState);

        /// <summary>
        /// Holds the completion source of the latest FeedPetAsync call; a new one replaces it on
        /// each call, and Dispose cancels it.
        /// </summary>
        TaskCompletionSource _taskSource;

        protected ControlNode _petSpineRoot;
        protected ControlNode _petMoods;

        public static class States
        {
            public const string Default = "default";
            public const string Born = "born";
            public const string EggOut = "egg_out";
            public const string Feed = "feed";
            public const string FeedPras = "feed_pras";
            public const string Happy = "happy";
            public const string Idle = "idle";
            public const string IneggIdle = "inegg_idle";
            public const string Sleep2Feed = "sleep_2_feed";
            public const string SleepIdle = "sleep_idle";
            public const string BornRepeat = "born_repeat";
            public const string EggOutRepeat = "egg_out_repeat";
            public const string FeedRepeat = "feed_repeat";
            public const string FeedPrasRepeat = "feed_pras_repeat";
            public const string HappyRepeat = "happy_repeat";
            public const string IdleRepeat = "idle_repeat";
            public const string IneggIdleRepeat = "inegg_idle_repeat";
            public const string Sleep2FeedRepeat = "sleep_2_feed_repeat";
            public const string SleepIdleRepeat = "sleep_idle_repeat";
            public const string RegularState = "regularState";
            public const string FeedState = "feedState";
            public const string HappyState = "happyState";
            public const string SleepState = "sleepState";
            public const string SleepToFeedState = "sleepToFeedState";
        }

        public PetCharacterLevelUiControl(AbstractNode rootNode) : base(rootNode)
        {

        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Puts the spine root into its idle clip once base initialization has run.
            PetSpineRoot_Idle();
        }

        public Task SetMoodStateAsync(PetMood mood, CancellationToken token)
        {
            // Mood values not listed here send nothing and still return a completed task.
            switch (mood)
            {
                case PetMood.Happy:
                    PetMoods_HappyState();
                    break;
                case PetMood.Regular:
                    PetMoods_RegularState();
                    break;
                case PetMood.Sleep:
                    PetMoods_SleepState();
                    break;
                case PetMood.Feed:
                    // Feed depends on the current mood: from sleepState it sends sleepToFeedState,
                    // otherwise feedState. For example, Sleep then Feed sends sleepState and then
                    // sleepToFeedState, while Regular then Feed sends regularState and then
                    // feedState.
                    if (_petMoods.IsInState(States.SleepState))
                    {
                        PetMoods_SleepToFeedState();
                    }
                    else
                    {
                        PetMoods_FeedState();
                    }
                    break;
            }

            // Every branch sends its event synchronously, so the task is already complete and the
            // token is not read.
            return Task.CompletedTask;
        }

        public void ShowAccessory(int accessoryId)
        {

        }

        public void HideAccessory(int accessoryId)
        {

        }

        public async Task FeedPetAsync(PetMood mood, CancellationToken cancellationToken)
        {
            // A fresh source is made for each call; a second call while one is pending overwrites
            // the field, so Dispose reaches only the latest source.
            _taskSource = new TaskCompletionSource();
            // Clearing drops every filter on the moods node, including one left by an earlier
            // feed, so only the new source reacts to feedCompleted.
            _petMoods.EventFilters.Clear();
            // The filter is registered before the mood event is sent, so a feedCompleted raised
            // during that send is still caught; TrySetResult ignores any repeat once the task is
            // done.
            _petMoods.EventFilters.Add(new EventFilterByEventName("feedCompleted", () => _taskSource.TrySetResult()));
            await SetMoodStateAsync(mood, cancellationToken);
            // The wait ends when the scene raises feedCompleted, or with a cancellation if Dispose
            // cancels the source first.
            await _taskSource.Task;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Cancelling lets an awaiting FeedPetAsync finish when the control is disposed;
                // the null check covers a control that never fed its pet.
                _taskSource?.TrySetCanceled();
            }
            base.Dispose(disposing);
        }

        #region state machines
        public void PetSpineRoot_Default()
        {
            _petSpineRoot.StateMachine.SendEvent("default");
        }

        public void PetSpineRoot_Born()
        {
            _petSpineRoot.StateMachine.SendEvent("born");
        }

        public void PetSpineRoot_EggOut()
        {
            _petSpineRoot.StateMachine.SendEvent("egg_out");
        }

        public void PetSpineRoot_Feed()
        {
            _petSpineRoot.StateMachine.SendEvent("feed");
        }

        public void PetSpineRoot_FeedPras()
        {
            _petSpineRoot.StateMachine.SendEvent("feed_pras");
        }

        public void PetSpineRoot_Happy()
        {
            _petSpineRoot.StateMachine.SendEvent("happy");
        }

        public void PetSpineRoot_Idle()
        {
            _petSpineRoot.StateMachine.SendEvent("idle");
        }

        public void PetSpineRoot_IneggIdle()
        {
            _petSpineRoot.StateMachine.SendEvent("inegg_idle");
        }

        public void PetSpineRoot_Sleep2Feed()
        {
            _petSpineRoot.StateMachine.SendEvent("sleep_2_feed");
        }

        public void PetSpineRoot_SleepIdle()
        {
            _petSpineRoot.StateMachine.SendEvent("sleep_idle");
        }

        public void PetSpineRoot_BornRepeat()
        {
            _petSpineRoot.StateMachine.SendEvent("born_repeat");
        }

        public void PetSpineRoot_EggOutRepeat()
        {
            _petSpineRoot.StateMachine.SendEvent("egg_out_repeat");
        }

        public void PetSpineRoot_FeedRepeat()
        {
            _petSpineRoot.StateMachine.SendEvent("feed_repeat");
        }

        public void PetSpineRoot_FeedPrasRepeat()
        {
            _petSpineRoot.StateMachine.SendEvent("feed_pras_repeat");
        }

        public void PetSpineRoot_HappyRepeat()
        {
            _petSpineRoot.StateMachine.SendEvent("happy_repeat");
        }

        public void PetSpineRoot_IdleRepeat()
        {
            _petSpineRoot.StateMachine.SendEvent("idle_repeat");
        }

        public void PetSpineRoot_IneggIdleRepeat()
        {
            _petSpineRoot.StateMachine.SendEvent("inegg_idle_repeat");
        }

        public void PetSpineRoot_Sleep2FeedRepeat()
        {
            _petSpineRoot.StateMachine.SendEvent("sleep_2_feed_repeat");
        }

        public void PetSpineRoot_SleepIdleRepeat()
        {
            _petSpineRoot.StateMachine.SendEvent("sleep_idle_repeat");
        }

        public void PetMoods_RegularState()
        {
            _petMoods.StateMachine.SendEvent("regularState");
        }

        public void PetMoods_FeedState()
        {
            _petMoods.StateMachine.SendEvent("feedState");
        }

        public void PetMoods_HappyState()
        {
            _petMoods.StateMachine.SendEvent("happyState");
        }

        public void PetMoods_SleepState()
        {
            _petMoods.StateMachine.SendEvent("sleepState");
        }

        public void PetMoods_SleepToFeedState()
        {
            _petMoods.StateMachine.SendEvent("sleepToFeedState");
        }
        #endregion

        protected override void InitializeComponents()
        {
            // Both nodes come from the root scene object, and base.InitializeComponents runs after
            // they are assigned.
            _petSpineRoot = _sceneObject.FindById<ControlNode>("PetSpineRoot");
            _petMoods = _sceneObject.FindById<ControlNode>("petMoods");

            base.InitializeComponents();
        }
    }
}
