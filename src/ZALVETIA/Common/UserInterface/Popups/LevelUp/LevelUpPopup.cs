/*
 * Shows a level-up reward popup built from a scene. InitializeComponents finds the LevelUp node,
 * and under it the collect button, the coin and status point amounts, the level text and the
 * BoostMode node with its six holders. OnInitialize then hooks the collect button to the Collected
 * event. The setters write amounts as text; the other public methods only send a state name to one
 * node's state machine, so every name here must match a state of that node in the scene. All node
 * fields are null until InitializeComponents has run, and Collect sends the button's Transition
 * state and closes the popup at once.
 */
using System;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using ZALVETIA.Common.Model.BoostMode.Model;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace ZALVETIA.Common.UserInterface.Popups.LevelUp
{
    /// <summary>
    /// The level-up popup: the level's coins and status points, the collect button (which raises Collected) and the
    /// holders the boost mode views are put in. The named state methods send their state to the scene's node.
    /// Collect plays the collect button's transition and closes the popup.
    /// </summary>
    [SceneResource("Popups/LevelUp/scene.object")]
    public class LevelUpPopup : PopupV3Layout<Unit>, ILevelUpPopup
    {
        /// <summary>
        /// Event names for the scene's state machines. They are matched as written, so Up is the
        /// lower-case "up" while the rest keep their capitals.
        /// </summary>
        public static class States
        {
            public const string Up = "up";
            public const string UpSplitted = "UpSplitted";
            public const string Transition = "Transition";
            public const string Boosted = "Boosted";
            public const string NotBoosted = "NotBoosted";
            public const string LevelUpBoomSpecial = "LevelUpBoomSpecial";
            public const string LevelUpBoomEven = "LevelUpBoomEven";
            public const string LevelUpBoomOdd = "LevelUpBoomOdd";
            public const string TenthLevelUp = "TenthLevelUp";
        }

        /// <summary>
        /// Each node field is found once in InitializeComponents and stays null before that.
        /// </summary>
        protected ControlNode _levelUp;
        protected ButtonNode _collectBtn;
        protected ControlNode _coins;
        protected BitmapTextNode _coinsAmount;
        protected ControlNode _statusPoints;
        protected BitmapTextNode _statusPointsAmount;
        protected BitmapTextNode _levelValue;
        protected ControlNode _boostMode;

        public LevelUpPopup(ContainerNode node) : base(node)
        {
        }

        public event Action Collected;

        public int Level { get; set; }

        /// <summary>
        /// The six holders live under the BoostMode node and are exposed empty, for boost mode
        /// views to be added to; only InitializeComponents sets them.
        /// </summary>
        public ContainerNode BoostHookHolder { get; private set; }
        public ContainerNode BoostIndicatorHolder { get; private set; }
        public ContainerNode BoostButtonHolder { get; private set; }
        public ContainerNode BoostInfoLineHolder { get; private set; }
        public ContainerNode BoostAnimationHolder { get; private set; }
        public ContainerNode BoostAreYouSureHolder { get; private set; }

        public void SetStatusPointsVisible(bool value)
        {
            _statusPoints.Visible = value;
        }

        public void SetStatusPoints(long value)
        {
            _statusPointsAmount.TextRenderer.Text = value.ToCommaSeparatedString();
        }

        public void SetCoinsAmount(long value)
        {
            _coinsAmount.TextRenderer.Text = value.ToCommaSeparatedString();
        }

        public void CollectBtn_Up()
        {
            _collectBtn.StateMachine.SendEvent(States.Up);
        }

        public void CollectBtn_UpSplitted()
        {
            _collectBtn.StateMachine.SendEvent(States.UpSplitted);
        }

        public void CollectBtn_Transition()
        {
            _collectBtn.StateMachine.SendEvent(States.Transition);
        }

        public void Coins_Boosted()
        {
            _coins.StateMachine.SendEvent(States.Boosted);
        }

        public void Coins_NotBoosted()
        {
            _coins.StateMachine.SendEvent(States.NotBoosted);
        }

        /// <summary>
        /// Takes a single char, so only one character of level text can be shown this way. The text
        /// is set before the state event so that it is already in place when the state is entered.
        /// </summary>
        public void ShowLevelUpBoomSpecial(char levelValue)
        {
            _levelValue.TextRenderer.Text = levelValue.ToString();
            _levelUp.StateMachine.SendEvent(States.LevelUpBoomSpecial);
        }

        public void ShowLevelUpBoomEven()
        {
            _levelUp.StateMachine.SendEvent(States.LevelUpBoomEven);
        }

        public void ShowLevelUpBoomOdd()
        {
            _levelUp.StateMachine.SendEvent(States.LevelUpBoomOdd);
        }

        public void ShowTenthLevelUp()
        {
            _levelUp.StateMachine.SendEvent(States.TenthLevelUp);
        }

        /// <summary>
        /// The task is already complete when it is returned. The Transition state is only sent and
        /// the popup is closed in the same call, so awaiting Collect does not wait for any
        /// animation.
        /// </summary>
        public Task Collect()
        {
            CollectBtn_Transition();
            Close(Unit.Nothing);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The boost mode node goes to the state named after the boost type.
        /// </summary>
        public void SetBoostModeState(BoostType boostType)
        {
            // The enum member's name is the state's name, so renaming a BoostType member needs the
            // same rename in the scene.
            _boostMode.StateMachine.SendEvent(boostType.ToString());
        }

        protected override void InitializeComponents()
        {
            // Order matters: each lookup searches inside a node found just before it, so LevelUp
            // comes first and BoostMode comes before its holders. base.InitializeComponents runs
            // last, after every field is set.
            _levelUp = _sceneObject.FindById<ControlNode>("LevelUp");
            _collectBtn = _levelUp.FindById<ButtonNode>("CollectBtn");
            _coins = _levelUp.FindById<ControlNode>("Coins");
            _coinsAmount = _coins.FindById<BitmapTextNode>("Amount");
            _statusPoints = _levelUp.FindById<ControlNode>("StatusPoints");
            _statusPointsAmount = _statusPoints.FindById<BitmapTextNode>("Amount");
            _levelValue = _levelUp.FindById<BitmapTextNode>("LevelValue");
            _boostMode = _levelUp.FindById<ControlNode>("BoostMode");
            BoostHookHolder = _boostMode.FindById<ContainerNode>("BoostHookHolder");
            BoostIndicatorHolder = _boostMode.FindById<ContainerNode>("BoostIndicatorHolder");
            BoostButtonHolder = _boostMode.FindById<ContainerNode>("BoostButtonHolder");
            BoostInfoLineHolder = _boostMode.FindById<ContainerNode>("BoostInfoLineHolder");
            BoostAnimationHolder = _boostMode.FindById<ContainerNode>("BoostAnimationHolder");
            BoostAreYouSureHolder = _boostMode.FindById<ContainerNode>("BoostAreYouSureHolder");

            base.InitializeComponents();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Hooked after base.OnInitialize. Every click raises Collected again, and nothing here
            // stops repeated clicks.
            _collectBtn.Clicked += CollectBtnOnClicked;
        }

        private void CollectBtnOnClicked()
        {
            // With no subscriber a click does nothing.
            Collected?.Invoke();
        }
    }
}
