/*
 * Scene-backed board view for the challenge. It collects 28 spot nodes into the Spots list so that
 * list index equals spot number, and places spot controls, dice, the player avatar and the
 * character into scene holders. It also drives a health progress bar that fills as the character
 * loses health. Visual states are switched by sending named events to child nodes' state machines:
 * the async variants can be awaited, the plain wrappers fire and return. SetUserProgress depends
 * on AttachVladCharacter having been called first, since it uses the attached character's health
 * and hit callbacks.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.VladChallenge.BoardUI.Vlad;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Infinity;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.Board;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;


namespace ZALVETIA.Common.UI.UserInterface.VladChallenge.BoardUI.Boards
{
    /// <summary>
    /// The scene file is chosen per board by formatting the path with an argument, with
    /// {SetInStone} left as the resource system's own token.
    /// </summary>
    [DynamicSceneResource("{SetInStone}/Boards/sceneBoard_{0}.object")]
    public class VladBoardUiControl : InfinityChallengeBoardBase
    {
        /// <summary>
        /// Duration handed to the animator's linear interpolation when the health bar animates a
        /// hit.
        /// </summary>
        private const int HealthAnimationTime = 800;
        private InfinityChallengeBoardType _boardType;
        private VladCharacterUiControl _vladCharacter;
        /// <summary>
        /// Starts at the int default of 0, so the first SetUserProgress call with a positive
        /// remaining value takes the non-animated branch.
        /// </summary>
        public int VladHealth { get; private set; }
        public override InfinityChallengeBoardType BoardType => _boardType;
        public override AbstractNode RootNode => this;
        public override ContainerNode UserAvatarHolder => _playerHolder;
        public override ContainerNode MissionCardHolder => _missionCardHolder;
        private readonly Animator _progressAnimator;

        /// <summary>
        /// The animator is stepped by the game's frame pulse, so bar interpolation advances once
        /// per frame.
        /// </summary>
        public VladBoardUiControl(AbstractNode node, Game game) : base(node) => _progressAnimator = new Animator(game.FramePulse);

        /// <summary>
        /// Spots are appended in ascending order, so Spots[n] is spot_n. InitializeSpotsAsync
        /// relies on this to index by SpotInfoModel.Position.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            Spots.Add(_spot_0);
            Spots.Add(_spot_1);
            Spots.Add(_spot_2);
            Spots.Add(_spot_3);
            Spots.Add(_spot_4);
            Spots.Add(_spot_5);
            Spots.Add(_spot_6);
            Spots.Add(_spot_7);
            Spots.Add(_spot_8);
            Spots.Add(_spot_9);
            Spots.Add(_spot_10);
            Spots.Add(_spot_11);
            Spots.Add(_spot_12);
            Spots.Add(_spot_13);
            Spots.Add(_spot_14);
            Spots.Add(_spot_15);
            Spots.Add(_spot_16);
            Spots.Add(_spot_17);
            Spots.Add(_spot_18);
            Spots.Add(_spot_19);
            Spots.Add(_spot_20);
            Spots.Add(_spot_21);
            Spots.Add(_spot_22);
            Spots.Add(_spot_23);
            Spots.Add(_spot_24);
            Spots.Add(_spot_25);
            Spots.Add(_spot_26);
            Spots.Add(_spot_27);
        }

        public void InitializeHolder(AbstractNode dicesNode)
        {
            _dicesContainer.AddChild(dicesNode);
        }

        /// <summary>
        /// Max is set first so RenderProgress uses the new total. Example: initial 10, VladHealth
        /// 10, remaining 7 takes the hit branch and the bar animates from 0 to 3. Equal or higher
        /// remaining (including the first call) renders at once with the glow reset.
        /// </summary>
        public async Task SetUserProgress(int remaining, int initial)
        {
            _missionProgress.Numeric.Max = initial;
            if (remaining < VladHealth)
            {
                var tcs = new TaskCompletionSource<Unit>();
                // The bar animation starts only when the character reports the hit. The handler
                // clears itself so it runs once per call. It reads VladHealth when it fires, so it
                // starts from the old health only if it fires before the reassignment below.
                _vladCharacter.OnVladHitted = () =>
                {
                    AnimateProgressBar(VladHealth, remaining, tcs);
                    _vladCharacter.OnVladHitted = null;
                };
                await _vladCharacter.UpdateHealthAsync(remaining, initial);
                if (remaining == 0)
                {
                    await _vladCharacter.FlyOutAnimAsync();
                }
                VladHealth = remaining;
                // Completes when the bar interpolation finishes. If OnVladHitted is never raised,
                // this await does not complete.
                await tcs.Task;
            }
            else
            {
                Glow_Default();
                RenderProgress(remaining);
                VladHealth = remaining;
                _vladCharacter.UpdateHealth(remaining, initial);
            }
        }

        private void AnimateProgressBar(float from, float to, TaskCompletionSource<Unit> animationFinishedTcs)
        {
            Glow_StartGlow();
            // TrySetResult is used so that completing an already completed source does not throw.
            // The glow is hidden before the awaiting SetUserProgress resumes.
            _progressAnimator.LinearInterpolationWithDone(HealthAnimationTime, from, to, RenderProgress, null, () =>
            {
                Glow_HideGlow();
                animationFinishedTcs.TrySetResult(Unit.Nothing);
            });
        }
        
        /// <summary>
        /// Must run before SetUserProgress, which calls into _vladCharacter without a null check.
        /// </summary>
        public void AttachVladCharacter(VladCharacterUiControl vladCharacter)
        {
            _vladCharacter = vladCharacter;
            _vlad_placeholder.AddChild(_vladCharacter);
        }

        /// <summary>
        /// The bar shows health lost rather than health left. With Max 10 and current 7 the value
        /// is 3, and at current 0 the bar is full.
        /// </summary>
        private void RenderProgress(float current)
        {
            _missionProgress.Numeric.Value = _missionProgress.Numeric.Max - current;
        }

        public Task FullFillProgressAnimAsync()
        {
            return _progress.PostStateMachineEventAsync(States.ProgressIncrease);
        }
        
        public void InitializeBoardInfo(InfinityChallengeBoardType boardType)
        {
            _boardType = boardType;
        }
        
        /// <summary>
        /// Each Position must be a valid Spots index (0 to 27), or the lookup throws. The work is
        /// synchronous, so a completed task is returned.
        /// </summary>
        public Task InitializeSpotsAsync(Dictionary<SpotInfoModel, UiControl> spots)
        {
            foreach (var spot in spots)
            {
                var spotModel = spot.Key;
                var spotControl = spot.Value;
                Spots[spotModel.Position].AddChild(spotControl);
            }
            return Task.CompletedTask;
        }

        public override Task OpenRewardCardAsync()
        {
            return _cardWinVideo.PostStateMachineEventAsync(States.Reward);
        }
        
        /// <summary>
        /// Only the mission reveal takes a cancellation token; the reward reveal cannot be
        /// cancelled.
        /// </summary>
        public override Task OpenMissionCardAsync(CancellationToken token)
        {
            return _cardWinVideo.PostStateMachineEventAsync(States.Mission, token);
        }

        /// <summary>
        /// Hiding spot 0 in the start state and showing it again in ActivateProgressState toggles
        /// only that one node.
        /// </summary>
        public override void ActivateStartState()
        {
            _spot_0.Visible = false;
        }

        public override void ActivateProgressState() => _spot_0.Visible = true;

        /// <summary>
        /// The returned task lets callers wait for the start-spot finish animation before
        /// continuing.
        /// </summary>
        public override Task ActivateFinishState()
        {
            return _startSpotAnim.PostStateMachineEventAsync(States.Finish);
        }

        public override void PlayMusic()
        {
            BgSound_Play();
        }

        public override void StopMusic()
        {
            BgSound_Mute();
        }

        /// <summary>
        /// These wrappers send events straight to each node's state machine and return at once.
        /// Unlike the PostStateMachineEventAsync calls above, nothing can await their animations.
        /// </summary>
        public void Progress_ProgressDecrease() => _progress.StateMachine.SendEvent(States.ProgressDecrease);

        public void Progress_ProgressIncrease() => _progress.StateMachine.SendEvent(States.ProgressIncrease);

        public void Glow_Default() => _glow.StateMachine.SendEvent(States.Default);

        public void Glow_StartGlow() => _glow.StateMachine.SendEvent(States.StartGlow);

        public void Glow_HideGlow() => _glow.StateMachine.SendEvent(States.HideGlow);

        public void StartSpotAnim_Init() => _startSpotAnim.StateMachine.SendEvent(States.Init);

        public void StartSpotAnim_Start() => _startSpotAnim.StateMachine.SendEvent(States.Start);

        public void StartSpotAnim_Finish() => _startSpotAnim.StateMachine.SendEvent(States.Finish);

        public void StartSpotAnim_Idle() => _startSpotAnim.StateMachine.SendEvent(States.Idle);

        public void CardWinVideo_Default() => _cardWinVideo.StateMachine.SendEvent(States.Default);

        public void CardWinVideo_Reward() => _cardWinVideo.StateMachine.SendEvent(States.Reward);

        public void CardWinVideo_Mission() => _cardWinVideo.StateMachine.SendEvent(States.Mission);

        public void BgSound_Play() => _bgSound.StateMachine.SendEvent(States.Play);

        public void BgSound_Mute() => _bgSound.StateMachine.SendEvent(States.Mute);

        /// <summary>
        /// Nested lookups depend on their parents being found first: _missionProgress inside
        /// _progress, _glow inside _missionProgress, and _dicesHolder inside _dicesContainer. The
        /// base class is initialized after every field is assigned.
        /// </summary>
        protected override void InitializeComponents()
        {
            _spot_7 = _sceneObject.FindById<ControlNode>("spot_7");
            _spot_8 = _sceneObject.FindById<ControlNode>("spot_8");
            _spot_9 = _sceneObject.FindById<ControlNode>("spot_9");
            _spot_10 = _sceneObject.FindById<ControlNode>("spot_10");
            _spot_11 = _sceneObject.FindById<ControlNode>("spot_11");
            _spot_12 = _sceneObject.FindById<ControlNode>("spot_12");
            _spot_13 = _sceneObject.FindById<ControlNode>("spot_13");
            _spot_14 = _sceneObject.FindById<ControlNode>("spot_14");
            _spot_15 = _sceneObject.FindById<ControlNode>("spot_15");
            _spot_16 = _sceneObject.FindById<ControlNode>("spot_16");
            _spot_17 = _sceneObject.FindById<ControlNode>("spot_17");
            _spot_6 = _sceneObject.FindById<ControlNode>("spot_6");
            _spot_18 = _sceneObject.FindById<ControlNode>("spot_18");
            _spot_19 = _sceneObject.FindById<ControlNode>("spot_19");
            _spot_20 = _sceneObject.FindById<ControlNode>("spot_20");
            _spot_5 = _sceneObject.FindById<ControlNode>("spot_5");
            _spot_4 = _sceneObject.FindById<ControlNode>("spot_4");
            _spot_3 = _sceneObject.FindById<ControlNode>("spot_3");
            _spot_2 = _sceneObject.FindById<ControlNode>("spot_2");
            _spot_1 = _sceneObject.FindById<ControlNode>("spot_1");
            _spot_0 = _sceneObject.FindById<ControlNode>("spot_0");
            _spot_27 = _sceneObject.FindById<ControlNode>("spot_27");
            _spot_26 = _sceneObject.FindById<ControlNode>("spot_26");
            _spot_25 = _sceneObject.FindById<ControlNode>("spot_25");
            _spot_24 = _sceneObject.FindById<ControlNode>("spot_24");
            _spot_23 = _sceneObject.FindById<ControlNode>("spot_23");
            _spot_22 = _sceneObject.FindById<ControlNode>("spot_22");
            _spot_21 = _sceneObject.FindById<ControlNode>("spot_21");
            _vlad_placeholder = _sceneObject.FindById<ControlNode>("vlad_placeholder");
            _progress = _sceneObject.FindById<ControlNode>("progress");
            _dices = _sceneObject.FindById<ControlNode>("dices");
            _startSpotAnim = _sceneObject.FindById<ControlNode>("startSpotAnim");
            _cardWinVideo = _sceneObject.FindById<ControlNode>("cardWinVideo");
            _missionCardHolder = _sceneObject.FindById<ControlNode>("missionCardHolder");
            _bgSound = _sceneObject.FindById<ControlNode>("bgSound");
            _missionProgress = _progress.FindById<ProgressBarNode>("missionProgress");
            _gdfgda = _progress.FindById<RenderStatesNode>("gdfgda");
            _dicesContainer = _dices.FindById<ControlNode>("dicesContainer");
            _playerHolder = _startSpotAnim.FindById<ControlNode>("playerHolder");
            _glow = _missionProgress.FindById<ControlNode>("glow");
            _dicesHolder = _dicesContainer.FindById<ControlNode>("dicesHolder");
            base.InitializeComponents();
        }

        /// <summary>
        /// Event names sent to the scene's state machines, so each value must match a state defined
        /// in the scene file. Some names, such as Default and Finish, are shared by several nodes.
        /// </summary>
        public static class States
        {
            public const string ProgressDecrease = "progressDecrease";
            public const string ProgressIncrease = "progressIncrease";
            public const string Default = "default";
            public const string StartGlow = "start_glow";
            public const string HideGlow = "hide_glow";
            public const string Init = "init";
            public const string Start = "start";
            public const string Finish = "finish";
            public const string Idle = "idle";
            public const string Reward = "reward";
            public const string Mission = "mission";
            public const string Play = "play";
            public const string Mute = "mute";
        }

        /// <summary>
        /// Set from the scene in InitializeComponents and null before it runs.
        /// </summary>
        protected ControlNode _spot_7;
        protected ControlNode _spot_8;
        protected ControlNode _spot_9;
        protected ControlNode _spot_10;
        protected ControlNode _spot_11;
        protected ControlNode _spot_12;
        protected ControlNode _spot_13;
        protected ControlNode _spot_14;
        protected ControlNode _spot_15;
        protected ControlNode _spot_16;
        protected ControlNode _spot_17;
        protected ControlNode _spot_6;
        protected ControlNode _spot_18;
        protected ControlNode _spot_19;
        protected ControlNode _spot_20;
        protected ControlNode _spot_5;
        protected ControlNode _spot_4;
        protected ControlNode _spot_3;
        protected ControlNode _spot_2;
        protected ControlNode _spot_1;
        protected ControlNode _spot_0;
        protected ControlNode _spot_27;
        protected ControlNode _spot_26;
        protected ControlNode _spot_25;
        protected ControlNode _spot_24;
        protected ControlNode _spot_23;
        protected ControlNode _spot_22;
        protected ControlNode _spot_21;
        protected ControlNode _vlad_placeholder;
        protected ControlNode _progress;
        protected ControlNode _dices;
        protected ControlNode _startSpotAnim;
        protected ControlNode _cardWinVideo;
        protected ControlNode _missionCardHolder;
        protected ControlNode _bgSound;
        protected ProgressBarNode _missionProgress;
        protected RenderStatesNode _gdfgda;
        protected ControlNode _dicesContainer;
        protected ControlNode _playerHolder;
        protected ControlNode _glow;
        protected ControlNode _dicesHolder;
    }
}
