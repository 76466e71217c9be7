/*
 * Plain data message holding a share flag, a selection, an inner round message and an ended flag,
 * all settable and starting at type defaults.
 */
using MinigameEngine.Infrastructure.Messaging;

namespace MinigameEngine.Core.Messaging
{
    public class GameMessage : IGameMessage
    {
        #region Implementation of ISharingMessage

        public bool IsShare { get; set; }

        public SelectionEventArgs SelectionArgs { get; set; }

        public IRoundMessage RoundMessage
        {
            get;
            set;
        }

        public bool IsEnded
        {
            get;
            set;
        }

        #endregion
    }
}
