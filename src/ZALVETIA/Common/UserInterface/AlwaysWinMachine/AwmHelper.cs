/*
 * Holds integer constants; ReelsCount is the argument of the NotUniquePerMoment attribute on
 * AwmReelItem.
 */
namespace ZALVETIA.Common.UserInterface.AlwaysWinMachine
{
    class AwmHelper
    {
        public const int HoldersListCount = 17;
        public const int WinHolderId = 1;
        public const int ReelsCount = 3;

        public const int WaitDuration = 2000;
        public const int DelayDuration = 100;

    }
}
