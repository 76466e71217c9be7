/*
 * Puts a message node into a reward challenge container. PostInitialize stores the message,
 * attaches its root under the group holder and reports the given integer as the achieved-rewards
 * count. Navigation is switched off right after base setup, and disposing the container also
 * disposes the message.
 */
using ZALVETIA.Common.UserInterface.UserCenter.ChallengeShowroom;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.ChallengeShowroom.Messages
{
    public class MessageChallengeContainer : RewardChallengeContainer
    {
        private IContainerRoot _message;
        private int _countAchievedRewards;

        public override int CountAchievedRewards => _countAchievedRewards;

        public MessageChallengeContainer(AbstractNode rootNode)
            : base(rootNode)
        {
        }

        public void PostInitialize(
            IContainerRoot message,
            int messageKind)
        {
            _message = message;
            // ShowroomPopup.SetChallengeContainer reads this value. Below zero hides the count,
            // zero reports it without showing a number, and above zero shows it.
            _countAchievedRewards = messageKind;

            _groupHolder.AddChild(_message.Root);
        }

        public override void InitializeNavigation(INavigationAndLoadingControl rewardNavigationExecutor)
        {
            base.InitializeNavigation(rewardNavigationExecutor);
            DisableNavigation();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _message.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
