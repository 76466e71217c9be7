/*
 * Groups three event payload classes. Each is immutable, with get-only properties set once in its
 * constructor.
 */
using TelmeRia.Core;
using Slots.Common.API.Model.UserInfo;

namespace TelmeRia.Slot.SlotCommon.Slot203
{
    public class Slot203Events
    {
        /// <summary>
        /// Carries the index of the gift whose flight ended and an Awaiter object, passed on
        /// unchanged.
        /// </summary>
        public class GiftFlyEnded
        {
            public int GiftIndex { get; }

            public Awaiter Awaiter { get; }

            public GiftFlyEnded(int index, Awaiter awaiter)
            {
                GiftIndex = index;
                Awaiter = awaiter;
            }
        }
        
        /// <summary>
        /// Carries the user level and user status objects given at construction.
        /// </summary>
        public class JackpotWin
        {
            public UserLevel UserLevel { get; }
            
            public UserStatus UserStatus { get; }

            public JackpotWin(UserLevel userLevel, UserStatus userStatus)
            {
                UserLevel = userLevel;
                UserStatus = userStatus;
            }
        }

        /// <summary>
        /// Carries the new average bet as a double.
        /// </summary>
        public class AverageBetChanged
        {
            public double AverageBet { get; }

            public AverageBetChanged(double averageBet)
            {
                AverageBet = averageBet;
            }
        }
    }
}
