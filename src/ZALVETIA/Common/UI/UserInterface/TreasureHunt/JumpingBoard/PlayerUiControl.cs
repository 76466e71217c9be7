/*
 * Drives a jumping player character through two state-machine nodes, one for poses and one for
 * sounds, by sending named events. OnInitialize reads the enter actions of the six directional
 * pre-jump, jump and post-jump states, derives millisecond timings from the right-facing three,
 * and then selects the left-facing triple. SetJumpDirection later swaps which triple the public
 * action properties return, so callers can time or run a jump either way. OnInitialize reads
 * _player, so it depends on InitializeComponents having resolved that node first.
 */
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace ZALVETIA.Common.UI.UserInterface.TreasureHunt.JumpingBoard
{
    [SceneResource(path: "TreasureHunt/BoardScene/player.object")]
    public class PlayerUiControl : UiControl
    {
        public static class States
        {
            public const string Default = "default";
            public const string IdleLeft = "idle_left";
            public const string IdleRight = "idle_right";
            public const string JumpLeft = "jump_left";
            public const string JumpRight = "jump_right";
            public const string PostJumpLeft = "post_jump_left";
            public const string PostJumpRight = "post_jump_right";
            public const string PreJumpLeft = "pre_jump_left";
            public const string PreJumpRight = "pre_jump_right";
            public const string IdleLeftRepeat = "idle_left_repeat";
            public const string IdleRightRepeat = "idle_right_repeat";
            public const string JumpNoBenefit = "jumpNoBenefit";
            public const string JumpBenefit = "jumpBenefit";

        }
        
        /// <summary>
        /// Enter actions of the six directional jump states, cached once in OnInitialize;
        /// SetJumpDirection copies one side's three into the public action properties.
        /// </summary>
        private AbstractIntervalAction _rightPreJumpAction;
        private AbstractIntervalAction _rightJumpAction;
        private AbstractIntervalAction _rightPostJumpAction;
        private AbstractIntervalAction _leftPreJumpAction;
        private AbstractIntervalAction _leftJumpAction;
        private AbstractIntervalAction _leftPostJumpAction;
        
        protected ControlNode _player;

        protected ControlNode _playerSound;

        /// <summary>
        /// Millisecond timings taken from the right-facing enter actions only; they are set once in
        /// OnInitialize and do not change when the direction changes.
        /// </summary>
        public int PrepareJumpDuration { get; private set; }
        
        public int JumpDuration { get; private set; }
        
        public int PostJumpDuration { get; private set; }
        
        /// <summary>
        /// Sum of the three phase durations; for example 300 + 500 + 200 gives 1000 ms for one full
        /// jump.
        /// </summary>
        public int TotalJumpDuration { get; private set; }

        /// <summary>
        /// Current direction's pre-jump, jump and post-jump enter actions; after OnInitialize they
        /// hold the left-facing ones until SetJumpDirection(true) is called.
        /// </summary>
        public AbstractIntervalAction PreJumpAction { get; private set; }
        
        public AbstractIntervalAction JumpAction { get; private set; }
        
        public AbstractIntervalAction PostJumpAction { get; private set; }
        
        public PlayerUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _rightPreJumpAction = _player.StateMachine.FindStateById("pre_jump_right").EnterAction;
            _rightJumpAction = _player.StateMachine.FindStateById("jump_right").EnterAction;
            _rightPostJumpAction = _player.StateMachine.FindStateById("post_jump_right").EnterAction;
            _leftPreJumpAction = _player.StateMachine.FindStateById("pre_jump_left").EnterAction;
            _leftJumpAction = _player.StateMachine.FindStateById("jump_left").EnterAction;
            _leftPostJumpAction = _player.StateMachine.FindStateById("post_jump_left").EnterAction;
            
            // The cast to int drops fractional milliseconds, so 450.9 becomes 450 and the total
            // can end up almost 3 ms below the true sum.
            PrepareJumpDuration = (int) _rightPreJumpAction.DurationInMilliseconds;
            JumpDuration = (int) _rightJumpAction.DurationInMilliseconds;
            PostJumpDuration = (int) _rightPostJumpAction.DurationInMilliseconds;
            TotalJumpDuration = PrepareJumpDuration + JumpDuration + PostJumpDuration;
            
            // Starts facing left; the three action properties stay unassigned until this call.
            SetJumpDirection(false);
        }

        /// <summary>
        /// True picks the right-facing triple and false the left; it only changes which cached
        /// actions are exposed and sends no state-machine event.
        /// </summary>
        public void SetJumpDirection(bool isRightDirection)
        {
            PreJumpAction = isRightDirection ? _rightPreJumpAction : _leftPreJumpAction;
            JumpAction = isRightDirection ? _rightJumpAction : _leftJumpAction;
            PostJumpAction = isRightDirection ? _rightPostJumpAction : _leftPostJumpAction;
        }
        
        /// <summary>
        /// Each Player_ method sends one event named like its States constant to the pose state
        /// machine and returns at once, without waiting for the animation.
        /// </summary>
        public void Player_Default()
        {
            _player.StateMachine.SendEvent("default");
        }
        
        public void Player_IdleLeft()
        {
            _player.StateMachine.SendEvent("idle_left");
        }
        
        public void Player_IdleRight()
        {
            _player.StateMachine.SendEvent("idle_right");
        }
        
        public void Player_JumpLeft()
        {
            _player.StateMachine.SendEvent("jump_left");
        }
        
        public void Player_JumpRight()
        {
            _player.StateMachine.SendEvent("jump_right");
        }
        
        public void Player_PostJumpLeft()
        {
            _player.StateMachine.SendEvent("post_jump_left");
        }
        
        public void Player_PostJumpRight()
        {
            _player.StateMachine.SendEvent("post_jump_right");
        }
        
        public void Player_PreJumpLeft()
        {
            _player.StateMachine.SendEvent("pre_jump_left");
        }
        
        public void Player_PreJumpRight()
        {
            _player.StateMachine.SendEvent("pre_jump_right");
        }
        
        public void Player_IdleLeftRepeat()
        {
            _player.StateMachine.SendEvent("idle_left_repeat");
        }
        
        public void Player_IdleRightRepeat()
        {
            _player.StateMachine.SendEvent("idle_right_repeat");
        }
        
        /// <summary>
        /// PlayerSound_ methods target the separate sound node; its "default" event shares a name
        /// with the pose node's but reaches a different state machine.
        /// </summary>
        public void PlayerSound_Default()
        {
            _playerSound.StateMachine.SendEvent("default");
        }
        
        public void PlayerSound_JumpNoBenefit()
        {
            _playerSound.StateMachine.SendEvent("jumpNoBenefit");
        }
        
        public void PlayerSound_JumpBenefit()
        {
            _playerSound.StateMachine.SendEvent("jumpBenefit");
        }
        
        protected override void InitializeComponents()
        {
            // Both nodes are looked up by id in this control's scene object before the base call;
            // OnInitialize later reads jump states from _player.
            _player = _sceneObject.FindById<ControlNode>("player");
            _playerSound = _sceneObject.FindById<ControlNode>("playerSound");

            base.InitializeComponents();
        }
    }
}
