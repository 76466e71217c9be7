/*
 * Drives the walkthrough pet through two state-machine nodes in the character scene. PetSpineRoot
 * only receives raw events from the one-line PetSpineRoot_ methods. pet_0 holds the pet's logical
 * state. The higher-level members read pet_0 with IsInState before acting. That check lets
 * CrackEgg and OutOfEgg skip an event whose state is already reached, lets IsSleeping report
 * sleep, and lets GetCharacterState turn a PetMood into the pet_0 event that the async methods
 * post. Both nodes are resolved in InitializeComponents, which must run before any other member is
 * used.
 */
using System.Threading;
using System.Threading.Tasks;

using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.Pet;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.UserInterface.Pet.Walkthrough
{
    [DynamicSceneResource("{Pet}/Character/petLevel0.object", SceneAspect.V3)]
    public class PetWalkthroughCharacterUiControl : UiControl, IPetCharacter
    {
        /// <summary>
        /// The names ending in "State" belong to pet_0, and all the others belong to PetSpineRoot.
        /// The values must match the scene exactly as spelled, including "eeg_outState".
        /// </summary>
        public static class States
        {
            public const string Default = "default";
            public const string Crack = "crack";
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
            public const string CrackRepeat = "crack_repeat";
            public const string EggOutRepeat = "egg_out_repeat";
            public const string FeedRepeat = "feed_repeat";
            public const string FeedPrasRepeat = "feed_pras_repeat";
            public const string HappyRepeat = "happy_repeat";
            public const string IdleRepeat = "idle_repeat";
            public const string IneggIdleRepeat = "inegg_idle_repeat";
            public const string Sleep2FeedRepeat = "sleep_2_feed_repeat";
            public const string SleepIdleRepeat = "sleep_idle_repeat";
            /// <summary>
            /// From here on, each string is both the event sent to pet_0 and the state name checked
            /// by IsInState, so the scene must give an event and its target state the same name.
            /// </summary>
            public const string BornState = "bornState";
            public const string CrackState = "crackState";
            public const string IneggIdleState = "inegg_idleState";
            public const string EegOutState = "eeg_outState";
            public const string RegularState = "regularState";
            public const string FeedState = "feedState";
            public const string HappyState = "happyState";
            public const string SleepState = "sleepState";
            public const string SleepToFeedState = "sleepToFeedState";
        }

        /// <summary>
        /// Receives spine animation events only, and no member reads its state.
        /// </summary>
        protected ControlNode _petSpineRoot;
        /// <summary>
        /// Every IsInState check in this class reads this node.
        /// </summary>
        protected ControlNode _pet_0;
        
        /// <summary>
        /// Returns the control itself, so callers holding only the interface can reach the
        /// UiControl API.
        /// </summary>
        public UiControl UiControl => this;

        public bool IsSleeping
        {
            // True only while pet_0 is in sleepState.
            get { return _pet_0.IsInState(States.SleepState); }
        }

        public PetWalkthroughCharacterUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// Unlike CrackEgg, this has no state guard, so it posts crackState even if the pet is
        /// already cracking; the returned task is whatever the posting call returns.
        /// </summary>
        public Task CrackEggAsync()
        {
            return _pet_0.PostStateMachineEventAsync(States.CrackState);
        }

        public void CrackEgg()
        {
            // If the pet is already cracking or has reached inegg_idleState, no event is sent. For
            // example, a call while in inegg_idleState returns without sending anything.
            if (_pet_0.IsInState(States.CrackState) || _pet_0.IsInState(States.IneggIdleState))
            {
                return;
            }
            
            Pet0_CrackState();
        }

        public void OutOfEgg()
        {
            // Sends nothing when pet_0 is already in eeg_outState or regularState.
            if (_pet_0.IsInState(States.EegOutState) || _pet_0.IsInState(States.RegularState))
            {
                return;
            }
            
            Pet0_EegOutState();
        }

        /// <summary>
        /// Has the same body as FeedPetAsync: the mood chooses the event, and the token is passed
        /// through to the posting call.
        /// </summary>
        public Task SetMoodStateAsync(PetMood mood, CancellationToken token)
        {
            return _pet_0.PostStateMachineEventAsync(GetCharacterState(mood), token);
        }
        
        public Task FeedPetAsync(PetMood mood, CancellationToken cancellationToken)
        {
            return _pet_0.PostStateMachineEventAsync(GetCharacterState(mood), cancellationToken);
        }

        /// <summary>
        /// Maps Happy to happyState, Sad to regularState, Sleep to sleepState, and Feed to one of
        /// two feed states. Any other PetMood value keeps the initial regularState.
        /// </summary>
        private string GetCharacterState(PetMood mood)
        {
            string animationName = States.RegularState;

            switch (mood)
            {
                case PetMood.Happy:
                    animationName = States.HappyState;
                    break;
                case PetMood.Sad:
                    animationName = States.RegularState;
                    break;
                case PetMood.Sleep:
                    animationName = States.SleepState;
                    break;
                case PetMood.Feed:
                    // Feed depends on the current state. While pet_0 is in sleepState it posts
                    // sleepToFeedState; the same call after the pet has left sleep posts
                    // feedState.
                    if (_pet_0.IsInState(States.SleepState))
                    {
                        animationName = States.SleepToFeedState;
                    }
                    else
                    {
                        animationName = States.FeedState;
                    }
                    break;
            }
            
            return animationName;
        }

        /// <summary>
        /// Both accessory methods have empty bodies, so accessory ids have no effect on this
        /// character.
        /// </summary>
        public void ShowAccessory(int accessoryId)
        {
        }
        
        public void HideAccessory(int accessoryId)
        {
        }

        /// <summary>
        /// Each PetSpineRoot_ method sends one fixed event immediately, with no state check and
        /// nothing returned to await.
        /// </summary>
        public void PetSpineRoot_Default()
        {
            _petSpineRoot.StateMachine.SendEvent("default");
        }

        public void PetSpineRoot_Crack()
        {
            _petSpineRoot.StateMachine.SendEvent("crack");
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

        public void PetSpineRoot_CrackRepeat()
        {
            _petSpineRoot.StateMachine.SendEvent("crack_repeat");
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

        /// <summary>
        /// The Pet0_ methods send without any guard; CrackEgg and OutOfEgg call two of them only
        /// after their IsInState checks pass.
        /// </summary>
        public void Pet0_BornState()
        {
            _pet_0.StateMachine.SendEvent("bornState");
        }

        public void Pet0_CrackState()
        {
            _pet_0.StateMachine.SendEvent("crackState");
        }

        public void Pet0_IneggIdleState()
        {
            _pet_0.StateMachine.SendEvent("inegg_idleState");
        }

        public void Pet0_EegOutState()
        {
            _pet_0.StateMachine.SendEvent("eeg_outState");
        }

        public void Pet0_RegularState()
        {
            _pet_0.StateMachine.SendEvent("regularState");
        }

        public void Pet0_FeedState()
        {
            _pet_0.StateMachine.SendEvent("feedState");
        }

        public void Pet0_HappyState()
        {
            _pet_0.StateMachine.SendEvent("happyState");
        }

        public void Pet0_SleepState()
        {
            _pet_0.StateMachine.SendEvent("sleepState");
        }

        public void Pet0_SleepToFeedState()
        {
            _pet_0.StateMachine.SendEvent("sleepToFeedState");
        }

        protected override void InitializeComponents()
        {
            // Both nodes are searched from the scene root, so pet_0 is not looked up under
            // PetSpineRoot.
            _petSpineRoot = _sceneObject.FindById<ControlNode>("PetSpineRoot");
            _pet_0 = _sceneObject.FindById<ControlNode>("pet_0");
            base.InitializeComponents();
        }
    }
}
