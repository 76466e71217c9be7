using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Screen;
using ZALVETIA.Common.UserInterface.UserCenter.ChallengeShowroom;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.ChallengeShowroom
{
    /// <summary>
    /// The content the showroom popup shows for a tab: it holds the groups of rewards (or a
    /// message), and drives the popup's arrows once the popup hands them over through
    /// InitializeNavigation. The year picker belongs to the containers grouped by year.
    /// </summary>
    public abstract class RewardChallengeContainer : UiControl, IRewardChallengeContainer
    {
        private INavigationAndLoadingControl _navigationControl;

        protected ControlNode _challengeContainer;
        protected ContainerNode _groupHolder;
        protected ContainerNode _swipeTooltipHolder;
        protected ControlNode _yearPicker;
        protected ContainerNode _yearHolder;
        protected ButtonNode _yearDown;
        protected ButtonNode _yearUp;

        protected RewardChallengeContainer(AbstractNode rootNode)
            : base(rootNode)
        {
        }

        /// <summary>
        /// The count the popup shows; a negative one hides the count.
        /// </summary>
        public abstract int CountAchievedRewards { get; }

        public bool IsShown { get; private set; }

        public AbstractNode Root => this;

        public virtual void InitializeNavigation(INavigationAndLoadingControl rewardNavigationExecutor)
        {
            _navigationControl = rewardNavigationExecutor;
        }

        /// <summary>
        /// Turns off every arrow of the popup.
        /// </summary>
        public virtual void DisableNavigation()
        {
            _navigationControl.SetNextState(false);
            _navigationControl.SetPreviousState(false);
            _navigationControl.SetLastState(false);
            _navigationControl.SetFirstState(false);
        }

        public void ChallengeContainer_Show()
        {
            IsShown = true;
            _challengeContainer.StateMachine.SendEvent("show");
        }

        public void ChallengeContainer_Hide()
        {
            IsShown = false;
            _challengeContainer.StateMachine.SendEvent("hide");
        }

        public void YearDown_Up() => _yearDown.StateMachine.SendEvent("up");

        public void YearDown_Dis() => _yearDown.StateMachine.SendEvent("dis");

        public void YearUp_Up() => _yearUp.StateMachine.SendEvent("up");

        public void YearUp_Dis() => _yearUp.StateMachine.SendEvent("dis");

        protected override void InitializeComponents()
        {
            _challengeContainer = _sceneObject.FindById<ControlNode>("ChallengeContainer");
            _groupHolder = _challengeContainer.FindById<ContainerNode>("GroupHolder");
            _swipeTooltipHolder = _challengeContainer.FindById<ContainerNode>("SwipeTooltipHolder");
            _yearPicker = _challengeContainer.FindById<ControlNode>("YearPicker");
            _yearHolder = _yearPicker.FindById<ContainerNode>("YearHolder");
            _yearDown = _yearPicker.FindById<ButtonNode>("YearDown");
            _yearUp = _yearPicker.FindById<ButtonNode>("YearUp");

            base.InitializeComponents();
        }
    }
}
