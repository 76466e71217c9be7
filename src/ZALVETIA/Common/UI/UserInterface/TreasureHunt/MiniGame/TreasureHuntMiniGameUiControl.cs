/*
 * Runs the treasure hunt mini-game scene. It looks up named nodes in the scene object, wires the
 * spin, stop and walkthrough next buttons, and turns each shot result into a timed animation
 * sequence. InitializeComponents fills the node fields by id. OnInitialize then reads the
 * durations of the hero and opponent state enter actions, maps each of the six guardians to its
 * board skin actions and to its avatar, progress bar and reward nodes, and starts the hero idle
 * loop. ShotsAction builds the hit sequence: hero hit, opponent hit or death while the progress
 * bar animates by the damage dealt, and a pause for the celebration when the opponent falls. Every
 * visual change goes through the Animation States helpers, which send a name from States to one
 * node's state machine.
 */
using ZALVETIA.Common.UI.UserInterface.MonsterMiniGame;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Events.Filters;
using Monosyne.Ext;
using Monosyne.Ext.Actions;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.TreasureHunt.MiniGame
{
    /// <summary>
    /// The scene object at this path must contain every id that InitializeComponents looks up and
    /// every state id that OnInitialize reads.
    /// </summary>
    [SceneResource("TreasureHunt/MiniGame/sceneGame.object")]
    public class TreasureHuntMiniGameUiControl : MiniGamePageUiControlBase
    {
        #region States

        /// <summary>
        /// Event names that the Animation States helpers send to node state machines. The values
        /// hit, post_hit, celebrate, hit_outer and death also appear as literal state ids in
        /// OnInitialize, so renaming one here means changing those literals as well.
        /// </summary>
        public static class States
        {
            public const string Init = "init";
            public const string MemorialMode = "memorial_mode";
            public const string Default = "default";
            public const string Celebrate = "celebrate";
            public const string Hit = "hit";
            public const string Idle = "idle";
            public const string PostHit = "post_hit";
            public const string IdleRepeat = "idle_repeat";
            public const string Appearance = "appearance";
            public const string Hit0 = "hit0";
            public const string HitOuter = "hit_outer";
            public const string Death = "death";
            public const string Board1 = "board_1";
            public const string Board2 = "board_2";
            public const string Board3 = "board_3";
            public const string Board4 = "board_4";
            public const string Board5 = "board_5";
            public const string Board6 = "board_6";
            public const string Hide = "hide";
            public const string Show = "show";
            public const string MummyRunaway = "mummy_runaway";
            public const string MummyRunawayRepeat = "mummy_runaway_repeat";
            public const string Shown = "shown";
            public const string Pras = "pras";
            public const string Spin = "spin";
            public const string StopSpin = "stop_spin";
            public const string Stop = "stop";
            public const string Up = "up";
            public const string Dis = "dis";
            public const string NoSpin = "no_spin";
            public const string Regular = "regular";
            public const string Regular0 = "regular0";
            public const string Activation = "activation";
            public const string Off = "off";
            public const string On = "on";
            public const string Closed = "closed";
            public const string Completed = "completed";
            public const string Active = "active";
            public const string Page1 = "page1";
            public const string Page2 = "page2";
            public const string Page3 = "page3";
        }

        #endregion

        /// <summary>
        /// Enter actions of hero and opponent states. They are captured once in OnInitialize and
        /// read only for DurationInMilliseconds, which times the hit, post-hit, celebration and
        /// opponent reaction steps of the shot sequences.
        /// </summary>
        private AbstractIntervalAction _heroHit;
        private AbstractIntervalAction _heroPostHit;
        private AbstractIntervalAction _heroKilledOpponent;
        private AbstractIntervalAction _monsterHit;
        private AbstractIntervalAction _monsterHitOuter;
        private AbstractIntervalAction _monsterDeath;

        /// <summary>
        /// Node references assigned by InitializeComponents and used by OnInitialize and the state
        /// helpers. None of them is set before InitializeComponents has run.
        /// </summary>
        protected BoundsLayoutElementNode _scaleContainer;
        protected BoundsLayoutElementNode _avatarsScaleContainer;
        protected BoundsLayoutElementNode _scaleContainerForeground;
        protected ControlNode _heroMode;
        protected ControlNode _heroSound;
        protected ControlNode _opponent;
        protected ControlNode _wheelContainer;
        protected ControlNode _artMode;
        protected ControlNode _soundBg;
        /// <summary>
        /// Avatar n, its reward text and its two benefit holders are grouped in OnInitialize into
        /// the MonsterNode for guardian n. That entry also holds progress bar n, which sits under
        /// the opponent skin rather than under the avatar.
        /// </summary>
        protected ControlNode _opponentAvatar6;
        protected ControlNode _opponentAvatar5;
        protected ControlNode _opponentAvatar4;
        protected ControlNode _opponentAvatar3;
        protected ControlNode _opponentAvatar2;
        protected ControlNode _opponentAvatar1;
        protected ControlNode _gryphonUI;
        protected ControlNode _heroSpineRoot;
        protected ControlNode _maskElementAnimation;
        protected ControlNode _skin;
        protected BitmapTextNode _damageAmountTxt;
        protected ControlNode _artElements2;
        protected ControlNode _artElements3;
        protected ContainerNode _wheelHolder;
        protected ControlNode _wheelSpinningFx;
        protected ControlNode _artElements1;
        protected ControlNode _wheelButton;
        protected ControlNode _promoRibbon;
        protected ControlNode _walkthrough;
        protected BitmapTextNode _opponentAvatar6rewardTxt;
        protected BitmapTextNode _opponentAvatar5rewardTxt;
        protected BitmapTextNode _opponentAvatar4rewardTxt;
        protected BitmapTextNode _opponentAvatar3rewardTxt;
        protected BitmapTextNode _opponentAvatar2rewardTxt;
        protected BitmapTextNode _opponentAvatar1rewardTxt;
        protected LinearLayoutGroupNode _opponentAvatar6primaryBenefitHolder;
        protected LinearLayoutGroupNode _opponentAvatar5primaryBenefitHolder;
        protected LinearLayoutGroupNode _opponentAvatar4primaryBenefitHolder;
        protected LinearLayoutGroupNode _opponentAvatar3primaryBenefitHolder;
        protected LinearLayoutGroupNode _opponentAvatar2primaryBenefitHolder;
        protected LinearLayoutGroupNode _opponentAvatar1primaryBenefitHolder;
        protected ContainerNode _opponentAvatar6secondaryBenefitHolder;
        protected ContainerNode _opponentAvatar5secondaryBenefitHolder;
        protected ContainerNode _opponentAvatar4secondaryBenefitHolder;
        protected ContainerNode _opponentAvatar3secondaryBenefitHolder;
        protected ContainerNode _opponentAvatar2secondaryBenefitHolder;
        protected ContainerNode _opponentAvatar1secondaryBenefitHolder;
        protected ControlNode _maskElementSkin;
        protected ControlNode _maskElementSkinGlow;
        protected ControlNode _characterStates;
        protected Monosyne.Scene.V3.Widgets.ProgressBarNode _progressOpponent1;
        protected Monosyne.Scene.V3.Widgets.ProgressBarNode _progressOpponent2;
        protected Monosyne.Scene.V3.Widgets.ProgressBarNode _progressOpponent3;
        protected Monosyne.Scene.V3.Widgets.ProgressBarNode _progressOpponent4;
        protected Monosyne.Scene.V3.Widgets.ProgressBarNode _progressOpponent5;
        protected Monosyne.Scene.V3.Widgets.ProgressBarNode _progressOpponent6;
        /// <summary>
        /// The spin button is controlled two ways. PrepareToStart, ChargeWheel and walkthrough step
        /// 3 set its Disabled property. EnableSpinButton only sends up or dis to its state machine
        /// through SpinButton_Up and SpinButton_Dis.
        /// </summary>
        protected Monosyne.Scene.V3.Widgets.ButtonNode _spinButton;
        protected Monosyne.Scene.V3.Widgets.ButtonNode _stopButton;
        protected BitmapTextNode _promoMultiplierTxt;
        protected BitmapTextNode _nameTxt;
        protected Monosyne.Scene.V3.Widgets.ButtonNode _nextBtn;
        protected ControlNode _character;
        protected ControlNode _spinBtnState;
        protected ControlNode _spinBtnFx;
        protected ControlNode _progressOpponent1progressFx;
        protected ControlNode _progressOpponent2progressFx;
        protected ControlNode _progressOpponent3progressFx;
        protected ControlNode _progressOpponent4progressFx;
        protected ControlNode _progressOpponent5progressFx;
        protected ControlNode _progressOpponent6progressFx;
        protected BitmapTextNode _spinTxt;

        /// <summary>
        /// Overrides of the base-class events. The spin and stop events are raised from the scene
        /// button clicks, OnHitAction from inside the shot sequence, and OutOfWheelsAction from
        /// RefreshSpinButton.
        /// </summary>
        public override event Action OnSpinButtonClicked;

        public override event Action OnScreenTouched;

        public override event Action OnStopButtonClicked;

        public override event Action GameReadyForSpin;

        public override event Action OnHitAction;

        public override event Action OutOfWheelsAction;

        /// <summary>
        /// For each guardian, the actions that dress the opponent: first the board skin, then the
        /// appearance animation. InitializeMonstersState runs the active guardian's list in this
        /// order.
        /// </summary>
        private readonly IDictionary<GuardianGame.GuardianNameType, IList<Action>> _prepereStates = new Dictionary<GuardianGame.GuardianNameType, IList<Action>>();

        /// <summary>
        /// One-based number of the next walkthrough step. ShowNextStep reads it and then increments
        /// it. The next button and ShowWalkthroughNextStep share this one counter.
        /// </summary>
        private int _walkthroughStepNumber = 1;

        public TreasureHuntMiniGameUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The spin button starts in its dis visual state and stays there until
            // EnableSpinButton(true) sends up.
            SpinButton_Dis();
            // The next button advances the walkthrough until step 3 of ShowNextStep removes this
            // handler.
            _nextBtn.Clicked += ShowNextStep;
            // Only the enter action of each state is kept, for its duration. These ids must exist
            // in the hero and opponent state machines of the scene.
            _heroHit = _heroSpineRoot.StateMachine.FindStateById("hit").EnterAction;
            _heroPostHit = _heroSpineRoot.StateMachine.FindStateById("post_hit").EnterAction;
            _heroKilledOpponent = _heroSpineRoot.StateMachine.FindStateById("celebrate").EnterAction;
            _monsterHit = _opponent.StateMachine.FindStateById("hit").EnterAction;
            _monsterHitOuter = _opponent.StateMachine.FindStateById("hit_outer").EnterAction;
            _monsterDeath = _opponent.StateMachine.FindStateById("death").EnterAction;

            // When the opponent node receives opponentDeathAnimComplete, the hero switches to its
            // celebration animation and sound. Separately, ShotsAction adds a wait equal to the
            // celebrate enter duration after a defeating hit.
            _opponent.EventFilters.Add(new EventFilterByEventName("opponentDeathAnimComplete", () =>
            {
                HeroSpineRoot_Celebrate();
                HeroSound_Celebrate();
            }));

            // Six entries, one per guardian, that differ only in which Skin_Board helper runs
            // before Opponent_Appearance.
            _prepereStates.Add(GuardianGame.GuardianNameType.First, new List<Action>
            {
                Skin_Board1,
                Opponent_Appearance
            });

            _prepereStates.Add(GuardianGame.GuardianNameType.Second, new List<Action>
            {
                Skin_Board2,
                Opponent_Appearance
            });

            _prepereStates.Add(GuardianGame.GuardianNameType.Third, new List<Action>
            {
                Skin_Board3,
                Opponent_Appearance
            });

            _prepereStates.Add(GuardianGame.GuardianNameType.Fourth, new List<Action>
            {
                Skin_Board4,
                Opponent_Appearance
            });

            _prepereStates.Add(GuardianGame.GuardianNameType.Fifth, new List<Action>
            {
                Skin_Board5,
                Opponent_Appearance
            });

            _prepereStates.Add(GuardianGame.GuardianNameType.Sixth, new List<Action>
            {
                Skin_Board6,
                Opponent_Appearance
            });

            // Binds each guardian to its avatar's status transitions, reward text, progress bar
            // and benefit holders. The status functions post completed or active to that avatar's
            // state machine as tasks. BenefitHolderNodes must keep the primary holder at index 0
            // and the secondary holder at index 1, because InitializeAdditionalRewardsAsync
            // indexes them that way.
            MonstersNodes.Add(GuardianGame.GuardianNameType.First, new MonsterNode { StatusStates = new Dictionary<MonsterStatus, Func<Task>> { { MonsterStatus.Completed, () => _opponentAvatar1.PostStateMachineEventAsync("completed") }, { MonsterStatus.Active, () => _opponentAvatar1.PostStateMachineEventAsync("active") } }, RewardTextNode = _opponentAvatar1rewardTxt, ProgressBar = _progressOpponent1, BenefitHolderNodes = new List<ContainerNode> { _opponentAvatar1primaryBenefitHolder, _opponentAvatar1secondaryBenefitHolder } });
            MonstersNodes.Add(GuardianGame.GuardianNameType.Second, new MonsterNode { StatusStates = new Dictionary<MonsterStatus, Func<Task>> { { MonsterStatus.Completed, () => _opponentAvatar2.PostStateMachineEventAsync("completed") }, { MonsterStatus.Active, () => _opponentAvatar2.PostStateMachineEventAsync("active") } }, RewardTextNode = _opponentAvatar2rewardTxt, ProgressBar = _progressOpponent2, BenefitHolderNodes = new List<ContainerNode> { _opponentAvatar2primaryBenefitHolder, _opponentAvatar2secondaryBenefitHolder } });
            MonstersNodes.Add(GuardianGame.GuardianNameType.Third, new MonsterNode { StatusStates = new Dictionary<MonsterStatus, Func<Task>> { { MonsterStatus.Completed, () => _opponentAvatar3.PostStateMachineEventAsync("completed") }, { MonsterStatus.Active, () => _opponentAvatar3.PostStateMachineEventAsync("active") } }, RewardTextNode = _opponentAvatar3rewardTxt, ProgressBar = _progressOpponent3, BenefitHolderNodes = new List<ContainerNode> { _opponentAvatar3primaryBenefitHolder, _opponentAvatar3secondaryBenefitHolder } });
            MonstersNodes.Add(GuardianGame.GuardianNameType.Fourth, new MonsterNode { StatusStates = new Dictionary<MonsterStatus, Func<Task>> { { MonsterStatus.Completed, () => _opponentAvatar4.PostStateMachineEventAsync("completed") }, { MonsterStatus.Active, () => _opponentAvatar4.PostStateMachineEventAsync("active") } }, RewardTextNode = _opponentAvatar4rewardTxt, ProgressBar = _progressOpponent4, BenefitHolderNodes = new List<ContainerNode> { _opponentAvatar4primaryBenefitHolder, _opponentAvatar4secondaryBenefitHolder } });
            MonstersNodes.Add(GuardianGame.GuardianNameType.Fifth, new MonsterNode { StatusStates = new Dictionary<MonsterStatus, Func<Task>> { { MonsterStatus.Completed, () => _opponentAvatar5.PostStateMachineEventAsync("completed") }, { MonsterStatus.Active, () => _opponentAvatar5.PostStateMachineEventAsync("active") } }, RewardTextNode = _opponentAvatar5rewardTxt, ProgressBar = _progressOpponent5, BenefitHolderNodes = new List<ContainerNode> { _opponentAvatar5primaryBenefitHolder, _opponentAvatar5secondaryBenefitHolder } });
            MonstersNodes.Add(GuardianGame.GuardianNameType.Sixth, new MonsterNode { StatusStates = new Dictionary<MonsterStatus, Func<Task>> { { MonsterStatus.Completed, () => _opponentAvatar6.PostStateMachineEventAsync("completed") }, { MonsterStatus.Active, () => _opponentAvatar6.PostStateMachineEventAsync("active") } }, RewardTextNode = _opponentAvatar6rewardTxt, ProgressBar = _progressOpponent6, BenefitHolderNodes = new List<ContainerNode> { _opponentAvatar6primaryBenefitHolder, _opponentAvatar6secondaryBenefitHolder } });

            // Clicks are forwarded with a null-conditional invoke, so a click with no subscriber
            // does nothing.
            _spinButton.Clicked += () => OnSpinButtonClicked?.Invoke();
            _stopButton.Clicked += () => OnStopButtonClicked?.Invoke();

            // Once the wiring is done, the hero starts in its repeating idle animation.
            HeroSpineRoot_IdleRepeat();
        }

        /// <summary>
        /// Changes no node here; it only notifies the OutOfWheelsAction subscribers.
        /// </summary>
        public override void RefreshSpinButton()
        {
            OutOfWheelsAction?.Invoke();
        }

        public override void UpdateSpinCount(int spinCount)
        {
            // The suffix depends on the count. For example, 3 gives "3$", while 1, 0 and any
            // negative count get "#", so 1 gives "1#".
            _spinTxt.TextRenderer.Text = spinCount + (spinCount > 1 ? "$" : "#");
        }

        /// <summary>
        /// Switches only the visual state. The Disabled property set by PrepareToStart and
        /// ChargeWheel is left unchanged.
        /// </summary>
        public override void EnableSpinButton(bool value)
        {
            if (value)
                SpinButton_Up();
            else
                SpinButton_Dis();
        }

        /// <summary>
        /// Visible and Hidden are set together from one flag, so the two never disagree for the
        /// stop button.
        /// </summary>
        public override void EnableStopButton(bool value)
        {
            _stopButton.Visible = value;
            _stopButton.Hidden = !value;
        }

        /// <summary>
        /// Background sound is switched through the soundBg node's on and off states, not through
        /// an audio API.
        /// </summary>
        public override void EnableBgSound(bool value)
        {
            if (value)
                SoundBg_On();
            else
                SoundBg_Off();
        }

        /// <summary>
        /// Sends spin to the wheel fx node. WheelStopSpinningFx is its counterpart and sends
        /// stop_spin.
        /// </summary>
        public override void WheelStartSpinningFx()
        {
            WheelSpinningFx_Spin();
        }

        public override void WheelStopSpinningFx()
        {
            WheelSpinningFx_StopSpin();
        }
        /// <summary>
        /// Puts the walkthrough into its default state. Pages 1 to 3 are then shown one at a time
        /// by ShowNextStep.
        /// </summary>
        public override void StartWalkthrough()
        {
            Walkthrough_Default();
        }

        public override void SetMemorialMode()
        {
        }

        /// <summary>
        /// Adds the wheel without clearing the holder first. RemoveWheel removes all of the
        /// holder's children, so it also clears any wheels added by repeated SetWheel calls.
        /// </summary>
        public override void SetWheel(AbstractNode wheelNode)
        {
            _wheelHolder.AddChild(wheelNode);
        }

        public override void RemoveWheel()
        {
            _wheelHolder.RemoveAllChildren();
        }

        /// <summary>
        /// Goes through the same counter as the next button, so calls from both paths advance one
        /// shared step number.
        /// </summary>
        public override void ShowWalkthroughNextStep()
        {
            ShowNextStep();
        }

        /// <summary>
        /// Steps 1 and 2 switch walkthrough pages. Step 3 detaches the next button, keeps the spin
        /// button disabled while the active guardian's bar may be reset, then shows page 3.
        /// </summary>
        private async void ShowNextStep()
        {
            switch (_walkthroughStepNumber)
            {
                case 1:
                    Walkthrough_Page1();
                    break;

                case 2:
                    Walkthrough_Page2();
                    break;

                case 3:
                    // Removed here so the next button stops advancing. ShowWalkthroughNextStep can
                    // still reach this method.
                    _nextBtn.Clicked -= ShowNextStep;
                    _spinButton.Disabled = true;
                    // ActiveMonsterState returns an already completed task, so the await continues
                    // at once and the button is enabled again within the same call.
                    await ActiveMonsterState();
                    _spinButton.Disabled = false;
                    Walkthrough_Page3();
                    break;
            }

            // Runs on every call, so calls after the third still raise the counter even though no
            // case matches any more.
            _walkthroughStepNumber++;
        }

        /// <summary>
        /// The shown damage is the product of shots and damage per shot. For example, 3 shots of 25
        /// show 75, and 75 is also what HitAction and the progress bar animation receive.
        /// </summary>
        protected override SequenceInterval ShotsAction(int shotsCount, int damage, bool isDefeated)
        {
            _damageAmountTxt.TextRenderer.Text = (shotsCount * damage).ToString();

            return new SequenceInterval(
                HitAction(isDefeated, shotsCount * damage),

                isDefeated ?
                    (AbstractIntervalAction)new TimedIntervalAction(new EmptyIntervalAction(0f), _heroKilledOpponent.DurationInMilliseconds) :
                    new TimedIntervalAction(new EmptyIntervalAction(0f), 0f)
            );
        }

        /// <summary>
        /// Three stages run in order. First, the hero hit animation is held for the hero hit
        /// duration, in parallel with the hit sound. Second, the parallel opponent reaction from
        /// OpponentHitAction runs. Third, an opponent that survives plays hit_outer for its
        /// duration; a defeated one gets a zero-length step.
        /// </summary>
        private SequenceInterval HitAction(bool isDefeated, int damage)
        {
            return new SequenceInterval(
                new ParallelInterval(new List<AbstractIntervalAction> { new TimedIntervalAction(new FuncIntervalAction(HeroSpineRoot_Hit, true), _heroHit.DurationInMilliseconds), new FuncIntervalAction(HeroSound_Hit, true) }),
                new ParallelInterval(OpponentHitAction(isDefeated, damage)),
                isDefeated ?
                    new TimedIntervalAction(new EmptyIntervalAction(0f), 0f) :
                    new TimedIntervalAction(new FuncIntervalAction(Opponent_HitOuter, true), _monsterHitOuter.DurationInMilliseconds)
            );
        }

        /// <summary>
        /// The bar value rises with damage. It animates from the current value to the current value
        /// plus damage over the hero hit duration, truncated to whole milliseconds; for example 40
        /// goes to 100 for 60 damage. Both end values are read when ShotsAction builds the
        /// sequence, not when the animation starts.
        /// </summary>
        private AbstractIntervalAction DecreaseHealthAction(int damage)
        {
            return new AnimateProgressBarValueActionV3
                (
                    MonstersNodes[GuardianNameType].ProgressBar,
                    MonstersNodes[GuardianNameType].ProgressBar.Numeric.Value,
                    MonstersNodes[GuardianNameType].ProgressBar.Numeric.Value + damage,
                    (int)_heroHit.DurationInMilliseconds
                );
        }

        /// <summary>
        /// Each list runs in parallel inside HitAction. It raises OnHitAction, animates the bar,
        /// plays an opponent animation timed to its state duration, and plays hero post_hit
        /// followed by an instant switch to idle. The two branches differ only in that opponent
        /// animation: hit for a survivor, death for a defeat.
        /// </summary>
        private List<AbstractIntervalAction> OpponentHitAction(bool isDefeated, int damage)
        {
            if (!isDefeated)
                return new List<AbstractIntervalAction>
                {
                    new FuncIntervalAction(() => OnHitAction?.Invoke(), true),
                    DecreaseHealthAction(damage),
                    new TimedIntervalAction(new FuncIntervalAction(Opponent_Hit, true), _monsterHit.DurationInMilliseconds),
                    new SequenceInterval(
                        new TimedIntervalAction(new FuncIntervalAction(HeroSpineRoot_PostHit, true), _heroPostHit.DurationInMilliseconds),
                        new TimedIntervalAction(new FuncIntervalAction(HeroSpineRoot_Idle, true), 0f)
                    )
                };

            return new List<AbstractIntervalAction>
            {
                new FuncIntervalAction(() => OnHitAction?.Invoke(), true),
                DecreaseHealthAction(damage),
                new TimedIntervalAction(new FuncIntervalAction(Opponent_Death, true), _monsterDeath.DurationInMilliseconds),
                new SequenceInterval(new TimedIntervalAction(new FuncIntervalAction(HeroSpineRoot_PostHit, true), _heroPostHit.DurationInMilliseconds), new TimedIntervalAction(new FuncIntervalAction(HeroSpineRoot_Idle, true), 0f))

            };
        }

        /// <summary>
        /// Disables the spin button and resets the bar of a guardian that is still at full health.
        /// ChargeWheel is what sets Disabled back to false.
        /// </summary>
        public override Task PrepareToStart()
        {
            _spinButton.Disabled = true;
            return ActiveMonsterState();
        }

        /// <summary>
        /// Performs the same bar reset as PrepareToStart but leaves the spin button untouched.
        /// </summary>
        public override Task PrepareDisabledState()
        {
            return ActiveMonsterState();
        }

        /// <summary>
        /// Makes the wheel usable: enables the spin button, shows the wheel container if needed and
        /// plays the button's activation effect.
        /// </summary>
        public override void ChargeWheel()
        {
            _spinButton.Disabled = false;

            // Show is sent only while the container is not in its shown state, so repeated charges
            // do not send it again.
            if (!_wheelContainer.IsInState("shown"))
                WheelContainer_Show();

            SpinBtnFx_Activation();
        }

        /// <summary>
        /// Places the two reward controls into the guardian's benefit holders, primary at index 0
        /// and secondary at index 1. All the work happens synchronously, and an already completed
        /// task is returned.
        /// </summary>
        public Task InitializeAdditionalRewardsAsync(GuardianGame.GuardianData guardianData, UiControl primaryReward, UiControl secondaryReward)
        {
            var monsterNode = MonstersNodes[guardianData.GuardianNameType];

            monsterNode.BenefitHolderNodes[0].AddChild(primaryReward);
            monsterNode.BenefitHolderNodes[1].AddChild(secondaryReward);

            return Task.CompletedTask;
        }

        protected override void InitializeMonstersState()
        {
            MonstersStates();

            // A spin count of zero hides the gryphon overlay, which holds the walkthrough. A
            // nonzero count does not unhide it here.
            if (GuardianGameInfo.SpinCount == 0)
                _gryphonUI.Hidden = true;

            // Dresses the opponent for the active guardian: its board skin first, then its
            // appearance animation.
            foreach (var action in _prepereStates[GuardianGameInfo.ActiveGuardianData.GuardianData.GuardianNameType])
                action.Invoke();

            // Only a damaged guardian gets its bar set here. For example, with TotalHealth 500 and
            // Health 320 the bar receives 0, TotalDamage and 500. A guardian at full health is
            // handled by ActiveMonsterState instead, which passes 0, 0 and TotalHealth.
            if (GuardianGameInfo.ActiveGuardianData.Health != GuardianGameInfo.ActiveGuardianData.TotalHealth)
                MonstersNodes[GuardianNameType].ProgressBar.Numeric.SetValues(0, GuardianGameInfo.ActiveGuardianData.TotalDamage,
                    GuardianGameInfo.ActiveGuardianData.TotalHealth);
        }

        protected override void InitializePromotionMode()
        {
            // A multiplier of 3 writes "3" and turns the ribbon on. At 1 or below, the ribbon is
            // not touched and keeps whatever state it already had.
            if (GuardianGameInfo.PromotionMultiplier > 1)
            {
                _promoMultiplierTxt.TextRenderer.Text = GuardianGameInfo.PromotionMultiplier.ToString();
                PromoRibbon_On();
            }
        }

        protected override void MainCharacterDefaultState()
        {
        }

        protected override void MainCharacterIdleState()
        {
            // The same repeating idle that OnInitialize starts, sent again whenever the base asks
            // for the idle state.
            HeroSpineRoot_IdleRepeat();
        }

        /// <summary>
        /// Resets the bar only when Health equals TotalHealth, which complements the
        /// damaged-guardian branch of InitializeMonstersState. It does its work synchronously and
        /// returns an already completed task.
        /// </summary>
        private Task ActiveMonsterState()
        {
            if (GuardianGameInfo.ActiveGuardianData.TotalHealth == GuardianGameInfo.ActiveGuardianData.Health)
                MonstersNodes[GuardianNameType].ProgressBar.Numeric.SetValues(0, 0,
                    GuardianGameInfo.ActiveGuardianData.TotalHealth);

            return Task.CompletedTask;
        }

        #region Animation States

        /// <summary>
        /// Each helper in this region sends one name from States to one node's state machine. Which
        /// state the node actually enters depends on the transitions that node defines in the
        /// scene.
        /// </summary>
        public void HeroMode_Init()
        {
            _heroMode.StateMachine.SendEvent(States.Init);
        }

        public void HeroMode_MemorialMode()
        {
            _heroMode.StateMachine.SendEvent(States.MemorialMode);
        }

        public void HeroSpineRoot_Default()
        {
            _heroSpineRoot.StateMachine.SendEvent(States.Default);
        }

        /// <summary>
        /// Also sent by the opponentDeathAnimComplete filter registered in OnInitialize, together
        /// with HeroSound_Celebrate.
        /// </summary>
        public void HeroSpineRoot_Celebrate()
        {
            _heroSpineRoot.StateMachine.SendEvent(States.Celebrate);
        }

        /// <summary>
        /// Started by the first stage of HitAction and held there for the duration of the hero hit
        /// state's enter action.
        /// </summary>
        public void HeroSpineRoot_Hit()
        {
            _heroSpineRoot.StateMachine.SendEvent(States.Hit);
        }

        public void HeroSpineRoot_Idle()
        {
            _heroSpineRoot.StateMachine.SendEvent(States.Idle);
        }

        /// <summary>
        /// Sent inside OpponentHitAction and held for the post_hit duration, after which
        /// HeroSpineRoot_Idle follows with no delay.
        /// </summary>
        public void HeroSpineRoot_PostHit()
        {
            _heroSpineRoot.StateMachine.SendEvent(States.PostHit);
        }

        /// <summary>
        /// Used at the end of OnInitialize and by MainCharacterIdleState.
        /// </summary>
        public void HeroSpineRoot_IdleRepeat()
        {
            _heroSpineRoot.StateMachine.SendEvent(States.IdleRepeat);
        }

        public void HeroSound_Default()
        {
            _heroSound.StateMachine.SendEvent(States.Default);
        }

        /// <summary>
        /// Sent in parallel with HeroSpineRoot_Hit in the first stage of HitAction.
        /// </summary>
        public void HeroSound_Hit()
        {
            _heroSound.StateMachine.SendEvent(States.Hit);
        }

        public void HeroSound_Celebrate()
        {
            _heroSound.StateMachine.SendEvent(States.Celebrate);
        }

        public void Opponent_Default()
        {
            _opponent.StateMachine.SendEvent(States.Default);
        }

        /// <summary>
        /// Runs as the second action of each _prepereStates list, after the guardian's board skin
        /// is selected.
        /// </summary>
        public void Opponent_Appearance()
        {
            _opponent.StateMachine.SendEvent(States.Appearance);
        }

        public void Opponent_Idle()
        {
            _opponent.StateMachine.SendEvent(States.Idle);
        }

        /// <summary>
        /// Used for an opponent that survives the hit; it is held for the duration of the hit
        /// state's enter action.
        /// </summary>
        public void Opponent_Hit()
        {
            _opponent.StateMachine.SendEvent(States.Hit);
        }

        public void Opponent_Hit0()
        {
            _opponent.StateMachine.SendEvent(States.Hit0);
        }

        /// <summary>
        /// Third stage of HitAction, reached only when the opponent is not defeated.
        /// </summary>
        public void Opponent_HitOuter()
        {
            _opponent.StateMachine.SendEvent(States.HitOuter);
        }

        /// <summary>
        /// Used for a defeating hit. The hero celebration then follows through the
        /// opponentDeathAnimComplete event filter.
        /// </summary>
        public void Opponent_Death()
        {
            _opponent.StateMachine.SendEvent(States.Death);
        }

        public void MaskElementAnimation_Default()
        {
            _maskElementAnimation.StateMachine.SendEvent(States.Default);
        }

        public void MaskElementAnimation_Idle()
        {
            _maskElementAnimation.StateMachine.SendEvent(States.Idle);
        }

        public void MaskElementAnimation_Hit()
        {
            _maskElementAnimation.StateMachine.SendEvent(States.Hit);
        }

        public void MaskElementAnimation_Death()
        {
            _maskElementAnimation.StateMachine.SendEvent(States.Death);
        }

        /// <summary>
        /// The mask skin and mask skin glow each have six board states. These helpers send board_1
        /// to board_6 to those nodes.
        /// </summary>
        public void MaskElementSkin_Board1()
        {
            _maskElementSkin.StateMachine.SendEvent(States.Board1);
        }

        public void MaskElementSkin_Board2()
        {
            _maskElementSkin.StateMachine.SendEvent(States.Board2);
        }

        public void MaskElementSkin_Board3()
        {
            _maskElementSkin.StateMachine.SendEvent(States.Board3);
        }

        public void MaskElementSkin_Board4()
        {
            _maskElementSkin.StateMachine.SendEvent(States.Board4);
        }

        public void MaskElementSkin_Board5()
        {
            _maskElementSkin.StateMachine.SendEvent(States.Board5);
        }

        public void MaskElementSkin_Board6()
        {
            _maskElementSkin.StateMachine.SendEvent(States.Board6);
        }

        public void MaskElementSkinGlow_Board1()
        {
            _maskElementSkinGlow.StateMachine.SendEvent(States.Board1);
        }

        public void MaskElementSkinGlow_Board2()
        {
            _maskElementSkinGlow.StateMachine.SendEvent(States.Board2);
        }

        public void MaskElementSkinGlow_Board3()
        {
            _maskElementSkinGlow.StateMachine.SendEvent(States.Board3);
        }

        public void MaskElementSkinGlow_Board4()
        {
            _maskElementSkinGlow.StateMachine.SendEvent(States.Board4);
        }

        public void MaskElementSkinGlow_Board5()
        {
            _maskElementSkinGlow.StateMachine.SendEvent(States.Board5);
        }

        public void MaskElementSkinGlow_Board6()
        {
            _maskElementSkinGlow.StateMachine.SendEvent(States.Board6);
        }

        public void CharacterStates_Hide()
        {
            _characterStates.StateMachine.SendEvent(States.Hide);
        }

        public void CharacterStates_Show()
        {
            _characterStates.StateMachine.SendEvent(States.Show);
        }

        public void Character_Default()
        {
            _character.StateMachine.SendEvent(States.Default);
        }

        public void Character_MummyRunaway()
        {
            _character.StateMachine.SendEvent(States.MummyRunaway);
        }

        public void Character_MummyRunawayRepeat()
        {
            _character.StateMachine.SendEvent(States.MummyRunawayRepeat);
        }

        /// <summary>
        /// Skin_Board n is the helper that _prepereStates selects for guardian n, from First to
        /// Sixth.
        /// </summary>
        public void Skin_Board1()
        {
            _skin.StateMachine.SendEvent(States.Board1);
        }

        public void Skin_Board2()
        {
            _skin.StateMachine.SendEvent(States.Board2);
        }

        public void Skin_Board3()
        {
            _skin.StateMachine.SendEvent(States.Board3);
        }

        public void Skin_Board4()
        {
            _skin.StateMachine.SendEvent(States.Board4);
        }

        public void Skin_Board5()
        {
            _skin.StateMachine.SendEvent(States.Board5);
        }

        public void Skin_Board6()
        {
            _skin.StateMachine.SendEvent(States.Board6);
        }

        /// <summary>
        /// One pair of helpers per progress bar. Each pair targets the progressFx child of
        /// progressOpponent n.
        /// </summary>
        public void ProgressOpponent1progressFx_Default()
        {
            _progressOpponent1progressFx.StateMachine.SendEvent(States.Default);
        }

        public void ProgressOpponent1progressFx_Show()
        {
            _progressOpponent1progressFx.StateMachine.SendEvent(States.Show);
        }

        public void ProgressOpponent2progressFx_Default()
        {
            _progressOpponent2progressFx.StateMachine.SendEvent(States.Default);
        }

        public void ProgressOpponent2progressFx_Show()
        {
            _progressOpponent2progressFx.StateMachine.SendEvent(States.Show);
        }

        public void ProgressOpponent3progressFx_Default()
        {
            _progressOpponent3progressFx.StateMachine.SendEvent(States.Default);
        }

        public void ProgressOpponent3progressFx_Show()
        {
            _progressOpponent3progressFx.StateMachine.SendEvent(States.Show);
        }

        public void ProgressOpponent4progressFx_Default()
        {
            _progressOpponent4progressFx.StateMachine.SendEvent(States.Default);
        }

        public void ProgressOpponent4progressFx_Show()
        {
            _progressOpponent4progressFx.StateMachine.SendEvent(States.Show);
        }

        public void ProgressOpponent5progressFx_Default()
        {
            _progressOpponent5progressFx.StateMachine.SendEvent(States.Default);
        }

        public void ProgressOpponent5progressFx_Show()
        {
            _progressOpponent5progressFx.StateMachine.SendEvent(States.Show);
        }

        public void ProgressOpponent6progressFx_Default()
        {
            _progressOpponent6progressFx.StateMachine.SendEvent(States.Default);
        }

        public void ProgressOpponent6progressFx_Show()
        {
            _progressOpponent6progressFx.StateMachine.SendEvent(States.Show);
        }

        public void WheelContainer_Init()
        {
            _wheelContainer.StateMachine.SendEvent(States.Init);
        }

        /// <summary>
        /// ChargeWheel sends this only when the container is not already in its shown state.
        /// </summary>
        public void WheelContainer_Show()
        {
            _wheelContainer.StateMachine.SendEvent(States.Show);
        }

        public void WheelContainer_Shown()
        {
            _wheelContainer.StateMachine.SendEvent(States.Shown);
        }

        public void WheelContainer_Hide()
        {
            _wheelContainer.StateMachine.SendEvent(States.Hide);
        }

        public void WheelContainer_MemorialMode()
        {
            _wheelContainer.StateMachine.SendEvent(States.MemorialMode);
        }

        public void ArtElements2_Default()
        {
            _artElements2.StateMachine.SendEvent(States.Default);
        }

        public void ArtElements2_Pras()
        {
            _artElements2.StateMachine.SendEvent(States.Pras);
        }

        public void ArtElements3_Default()
        {
            _artElements3.StateMachine.SendEvent(States.Default);
        }

        public void ArtElements3_Pras()
        {
            _artElements3.StateMachine.SendEvent(States.Pras);
        }

        public void WheelSpinningFx_Hide()
        {
            _wheelSpinningFx.StateMachine.SendEvent(States.Hide);
        }

        /// <summary>
        /// Sent by WheelStartSpinningFx. WheelSpinningFx_StopSpin is sent by WheelStopSpinningFx.
        /// </summary>
        public void WheelSpinningFx_Spin()
        {
            _wheelSpinningFx.StateMachine.SendEvent(States.Spin);
        }

        public void WheelSpinningFx_StopSpin()
        {
            _wheelSpinningFx.StateMachine.SendEvent(States.StopSpin);
        }

        public void ArtElements1_Default()
        {
            _artElements1.StateMachine.SendEvent(States.Default);
        }

        public void ArtElements1_Pras()
        {
            _artElements1.StateMachine.SendEvent(States.Pras);
        }

        public void WheelButton_Spin()
        {
            _wheelButton.StateMachine.SendEvent(States.Spin);
        }

        public void WheelButton_Stop()
        {
            _wheelButton.StateMachine.SendEvent(States.Stop);
        }

        /// <summary>
        /// SpinButton_Up and SpinButton_Dis are driven by EnableSpinButton. OnInitialize sends dis
        /// first.
        /// </summary>
        public void SpinButton_Up()
        {
            _spinButton.StateMachine.SendEvent(States.Up);
        }

        public void SpinButton_Dis()
        {
            _spinButton.StateMachine.SendEvent(States.Dis);
        }

        public void SpinBtnState_NoSpin()
        {
            _spinBtnState.StateMachine.SendEvent(States.NoSpin);
        }

        public void SpinBtnState_Spin()
        {
            _spinBtnState.StateMachine.SendEvent(States.Spin);
        }

        public void SpinBtnFx_Regular()
        {
            _spinBtnFx.StateMachine.SendEvent(States.Regular);
        }

        public void SpinBtnFx_Regular0()
        {
            _spinBtnFx.StateMachine.SendEvent(States.Regular0);
        }

        /// <summary>
        /// Sent at the end of ChargeWheel.
        /// </summary>
        public void SpinBtnFx_Activation()
        {
            _spinBtnFx.StateMachine.SendEvent(States.Activation);
        }

        public void StopButton_Up()
        {
            _stopButton.StateMachine.SendEvent(States.Up);
        }

        public void StopButton_Dis()
        {
            _stopButton.StateMachine.SendEvent(States.Dis);
        }

        public void PromoRibbon_Off()
        {
            _promoRibbon.StateMachine.SendEvent(States.Off);
        }

        /// <summary>
        /// Sent by InitializePromotionMode only when the multiplier is above 1.
        /// </summary>
        public void PromoRibbon_On()
        {
            _promoRibbon.StateMachine.SendEvent(States.On);
        }

        public void ArtMode_Default()
        {
            _artMode.StateMachine.SendEvent(States.Default);
        }

        public void ArtMode_Pras()
        {
            _artMode.StateMachine.SendEvent(States.Pras);
        }

        /// <summary>
        /// Driven by EnableBgSound.
        /// </summary>
        public void SoundBg_On()
        {
            _soundBg.StateMachine.SendEvent(States.On);
        }

        public void SoundBg_Off()
        {
            _soundBg.StateMachine.SendEvent(States.Off);
        }

        /// <summary>
        /// The avatar helpers send the same completed and active names that the MonsterNode status
        /// functions post through PostStateMachineEventAsync. These helpers use SendEvent instead.
        /// </summary>
        public void OpponentAvatar6_Closed()
        {
            _opponentAvatar6.StateMachine.SendEvent(States.Closed);
        }

        public void OpponentAvatar6_Completed()
        {
            _opponentAvatar6.StateMachine.SendEvent(States.Completed);
        }

        public void OpponentAvatar6_Active()
        {
            _opponentAvatar6.StateMachine.SendEvent(States.Active);
        }

        public void OpponentAvatar5_Closed()
        {
            _opponentAvatar5.StateMachine.SendEvent(States.Closed);
        }

        public void OpponentAvatar5_Completed()
        {
            _opponentAvatar5.StateMachine.SendEvent(States.Completed);
        }

        public void OpponentAvatar5_Active()
        {
            _opponentAvatar5.StateMachine.SendEvent(States.Active);
        }

        public void OpponentAvatar4_Closed()
        {
            _opponentAvatar4.StateMachine.SendEvent(States.Closed);
        }

        public void OpponentAvatar4_Completed()
        {
            _opponentAvatar4.StateMachine.SendEvent(States.Completed);
        }

        public void OpponentAvatar4_Active()
        {
            _opponentAvatar4.StateMachine.SendEvent(States.Active);
        }

        public void OpponentAvatar3_Closed()
        {
            _opponentAvatar3.StateMachine.SendEvent(States.Closed);
        }

        public void OpponentAvatar3_Completed()
        {
            _opponentAvatar3.StateMachine.SendEvent(States.Completed);
        }

        public void OpponentAvatar3_Active()
        {
            _opponentAvatar3.StateMachine.SendEvent(States.Active);
        }

        public void OpponentAvatar2_Closed()
        {
            _opponentAvatar2.StateMachine.SendEvent(States.Closed);
        }

        public void OpponentAvatar2_Completed()
        {
            _opponentAvatar2.StateMachine.SendEvent(States.Completed);
        }

        public void OpponentAvatar2_Active()
        {
            _opponentAvatar2.StateMachine.SendEvent(States.Active);
        }

        public void OpponentAvatar1_Closed()
        {
            _opponentAvatar1.StateMachine.SendEvent(States.Closed);
        }

        public void OpponentAvatar1_Completed()
        {
            _opponentAvatar1.StateMachine.SendEvent(States.Completed);
        }

        public void OpponentAvatar1_Active()
        {
            _opponentAvatar1.StateMachine.SendEvent(States.Active);
        }

        public void GryphonUI_Default()
        {
            _gryphonUI.StateMachine.SendEvent(States.Default);
        }

        public void GryphonUI_Dis()
        {
            _gryphonUI.StateMachine.SendEvent(States.Dis);
        }

        /// <summary>
        /// StartWalkthrough sends default. ShowNextStep then sends page1, page2 and page3 in turn.
        /// </summary>
        public void Walkthrough_Default()
        {
            _walkthrough.StateMachine.SendEvent(States.Default);
        }

        public void Walkthrough_Page1()
        {
            _walkthrough.StateMachine.SendEvent(States.Page1);
        }

        public void Walkthrough_Page2()
        {
            _walkthrough.StateMachine.SendEvent(States.Page2);
        }

        public void Walkthrough_Page3()
        {
            _walkthrough.StateMachine.SendEvent(States.Page3);
        }

        public void NextBtn_Up()
        {
            _nextBtn.StateMachine.SendEvent(States.Up);
        }

        #endregion

        /// <summary>
        /// The lookups are nested: each node is searched for under a parent assigned earlier in
        /// this method, so the order of these assignments matters. Ids such as rewardTxt,
        /// primaryBenefitHolder and progressFx repeat under each avatar or bar, and searching under
        /// the right parent tells them apart.
        /// </summary>
        protected override void InitializeComponents()
        {
            _scaleContainer = _sceneObject.FindById<BoundsLayoutElementNode>("scaleContainer");
            _avatarsScaleContainer = _sceneObject.FindById<BoundsLayoutElementNode>("avatarsScaleContainer");
            _scaleContainerForeground = _sceneObject.FindById<BoundsLayoutElementNode>("scaleContainerForeground");
            _heroMode = _scaleContainer.FindById<ControlNode>("heroMode");
            _heroSound = _scaleContainer.FindById<ControlNode>("heroSound");
            _opponent = _scaleContainer.FindById<ControlNode>("opponent");
            _wheelContainer = _scaleContainer.FindById<ControlNode>("wheelContainer");
            _artMode = _scaleContainer.FindById<ControlNode>("artMode");
            _soundBg = _scaleContainer.FindById<ControlNode>("soundBg");
            // The six avatars are searched for under avatarsScaleContainer, not under
            // scaleContainer.
            _opponentAvatar6 = _avatarsScaleContainer.FindById<ControlNode>("opponentAvatar6");
            _opponentAvatar5 = _avatarsScaleContainer.FindById<ControlNode>("opponentAvatar5");
            _opponentAvatar4 = _avatarsScaleContainer.FindById<ControlNode>("opponentAvatar4");
            _opponentAvatar3 = _avatarsScaleContainer.FindById<ControlNode>("opponentAvatar3");
            _opponentAvatar2 = _avatarsScaleContainer.FindById<ControlNode>("opponentAvatar2");
            _opponentAvatar1 = _avatarsScaleContainer.FindById<ControlNode>("opponentAvatar1");
            _gryphonUI = _scaleContainerForeground.FindById<ControlNode>("gryphonUI");
            // Found under heroMode, which is why _heroMode is assigned before this line.
            _heroSpineRoot = _heroMode.FindById<ControlNode>("heroSpineRoot");
            _maskElementAnimation = _opponent.FindById<ControlNode>("maskElementAnimation");
            _skin = _opponent.FindById<ControlNode>("skin");
            _damageAmountTxt = _opponent.FindById<BitmapTextNode>("damageAmountTxt");
            _artElements2 = _wheelContainer.FindById<ControlNode>("artElements2");
            _artElements3 = _wheelContainer.FindById<ControlNode>("artElements3");
            _wheelHolder = _wheelContainer.FindById<ContainerNode>("wheelHolder");
            _wheelSpinningFx = _wheelContainer.FindById<ControlNode>("wheelSpinningFx");
            _artElements1 = _wheelContainer.FindById<ControlNode>("artElements1");
            _wheelButton = _wheelContainer.FindById<ControlNode>("wheelButton");
            _promoRibbon = _wheelContainer.FindById<ControlNode>("promoRibbon");
            _walkthrough = _gryphonUI.FindById<ControlNode>("walkthrough");
            // The same id under each avatar. Scoping the search to that avatar gives each guardian
            // its own reward text.
            _opponentAvatar6rewardTxt = _opponentAvatar6.FindById<BitmapTextNode>("rewardTxt");
            _opponentAvatar5rewardTxt = _opponentAvatar5.FindById<BitmapTextNode>("rewardTxt");
            _opponentAvatar4rewardTxt = _opponentAvatar4.FindById<BitmapTextNode>("rewardTxt");
            _opponentAvatar3rewardTxt = _opponentAvatar3.FindById<BitmapTextNode>("rewardTxt");
            _opponentAvatar2rewardTxt = _opponentAvatar2.FindById<BitmapTextNode>("rewardTxt");
            _opponentAvatar1rewardTxt = _opponentAvatar1.FindById<BitmapTextNode>("rewardTxt");
            _opponentAvatar6primaryBenefitHolder = _opponentAvatar6.FindById<LinearLayoutGroupNode>("primaryBenefitHolder");
            _opponentAvatar5primaryBenefitHolder = _opponentAvatar5.FindById<LinearLayoutGroupNode>("primaryBenefitHolder");
            _opponentAvatar4primaryBenefitHolder = _opponentAvatar4.FindById<LinearLayoutGroupNode>("primaryBenefitHolder");
            _opponentAvatar3primaryBenefitHolder = _opponentAvatar3.FindById<LinearLayoutGroupNode>("primaryBenefitHolder");
            _opponentAvatar2primaryBenefitHolder = _opponentAvatar2.FindById<LinearLayoutGroupNode>("primaryBenefitHolder");
            _opponentAvatar1primaryBenefitHolder = _opponentAvatar1.FindById<LinearLayoutGroupNode>("primaryBenefitHolder");
            _opponentAvatar6secondaryBenefitHolder = _opponentAvatar6.FindById<ContainerNode>("secondaryBenefitHolder");
            _opponentAvatar5secondaryBenefitHolder = _opponentAvatar5.FindById<ContainerNode>("secondaryBenefitHolder");
            _opponentAvatar4secondaryBenefitHolder = _opponentAvatar4.FindById<ContainerNode>("secondaryBenefitHolder");
            _opponentAvatar3secondaryBenefitHolder = _opponentAvatar3.FindById<ContainerNode>("secondaryBenefitHolder");
            _opponentAvatar2secondaryBenefitHolder = _opponentAvatar2.FindById<ContainerNode>("secondaryBenefitHolder");
            _opponentAvatar1secondaryBenefitHolder = _opponentAvatar1.FindById<ContainerNode>("secondaryBenefitHolder");
            _maskElementSkin = _maskElementAnimation.FindById<ControlNode>("maskElementSkin");
            _maskElementSkinGlow = _maskElementAnimation.FindById<ControlNode>("maskElementSkinGlow");
            _characterStates = _maskElementAnimation.FindById<ControlNode>("characterStates");
            // The six progress bars are all searched for under the opponent skin node.
            _progressOpponent1 = _skin.FindById<Monosyne.Scene.V3.Widgets.ProgressBarNode>("progressOpponent1");
            _progressOpponent2 = _skin.FindById<Monosyne.Scene.V3.Widgets.ProgressBarNode>("progressOpponent2");
            _progressOpponent3 = _skin.FindById<Monosyne.Scene.V3.Widgets.ProgressBarNode>("progressOpponent3");
            _progressOpponent4 = _skin.FindById<Monosyne.Scene.V3.Widgets.ProgressBarNode>("progressOpponent4");
            _progressOpponent5 = _skin.FindById<Monosyne.Scene.V3.Widgets.ProgressBarNode>("progressOpponent5");
            _progressOpponent6 = _skin.FindById<Monosyne.Scene.V3.Widgets.ProgressBarNode>("progressOpponent6");
            // The spin and stop buttons are both children of the wheelButton node.
            _spinButton = _wheelButton.FindById<Monosyne.Scene.V3.Widgets.ButtonNode>("spinButton");
            _stopButton = _wheelButton.FindById<Monosyne.Scene.V3.Widgets.ButtonNode>("stopButton");
            _promoMultiplierTxt = _promoRibbon.FindById<BitmapTextNode>("promoMultiplierTxt");
            _nameTxt = _walkthrough.FindById<BitmapTextNode>("nameTxt");
            _nextBtn = _walkthrough.FindById<Monosyne.Scene.V3.Widgets.ButtonNode>("nextBtn");
            _character = _characterStates.FindById<ControlNode>("character");
            _spinBtnState = _spinButton.FindById<ControlNode>("spinBtnState");
            _spinBtnFx = _spinButton.FindById<ControlNode>("spinBtnFx");
            _progressOpponent1progressFx = _progressOpponent1.FindById<ControlNode>("progressFx");
            _progressOpponent2progressFx = _progressOpponent2.FindById<ControlNode>("progressFx");
            _progressOpponent3progressFx = _progressOpponent3.FindById<ControlNode>("progressFx");
            _progressOpponent4progressFx = _progressOpponent4.FindById<ControlNode>("progressFx");
            _progressOpponent5progressFx = _progressOpponent5.FindById<ControlNode>("progressFx");
            _progressOpponent6progressFx = _progressOpponent6.FindById<ControlNode>("progressFx");
            // Three levels down, under spinButton and then spinBtnState. UpdateSpinCount writes to
            // this text node.
            _spinTxt = _spinBtnState.FindById<BitmapTextNode>("spinTxt");

            base.InitializeComponents();
        }
    }
}
