/*
 * Immutable record of a jackpot winner for display: machine name, the winner's name, prize and
 * timestamp. The avatar URI is built when needed, for a requested size, by a function given at
 * construction.
 */
using System;
using Monosyne;

namespace ZALVETIA.Common.Model.Jackpot
{
    public class JackpotWinnerInfo
    {
        public string MachineName { get; }
        public string FirstName { get; }
        public string LastName { get; }
        public double Prize { get; }
        public long Timestamp { get; }
        public Func<Size, string> AvatarUriFunc { get; }

        public JackpotWinnerInfo(
            string machineName,
            string firstName,
            string lastName,
            double prize,
            long timestamp,
            Func<Size, string> avatarUriFunc)
        {
            MachineName = machineName;
            FirstName = firstName;
            LastName = lastName;
            Prize = prize;
            Timestamp = timestamp;
            AvatarUriFunc = avatarUriFunc;
        }

        /// <summary>
        /// Returns an empty string when no function was given, so callers need no null check.
        /// </summary>
        public string GetAvatarUri(Size size) =>
            AvatarUriFunc != null ? AvatarUriFunc(size) : string.Empty;
    }
}
