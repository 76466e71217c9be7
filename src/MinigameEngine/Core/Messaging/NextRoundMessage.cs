/*
 * Asks to move to the round at Index. It carries the round message to start that round with, and
 * flags for the start and finish animations, both on by default.
 */
using MinigameEngine.Infrastructure.Messaging;

namespace MinigameEngine.Core.Messaging
{
    public class NextRoundMessage : BaseMessage, INextRoundMessage
    {
        #region Constructors

        public NextRoundMessage(int index, IRoundMessage message)
        {
            PlayFinishAnimation = true;
            PlayStartAnimation = true;
            Index = index;
            RoundMessage = message;
            RoundMessage.Result = MessageResult.InitRound;
            Result = MessageResult.None;
            IsRestore = false;

            // A pick count of 0 is raised to 1 on the passed message itself, so the caller's round
            // message changes too, as does its Result above.
            if (message.Picks == 0)
            {
                message.Picks = 1;
            }
        }

        #endregion

        #region Properties

        public int Index { get; set; }

        public IRoundMessage RoundMessage { get; set; }

        public bool PlayStartAnimation { get; set; }

        public bool PlayFinishAnimation { get; set; }

        #endregion
    }
}
