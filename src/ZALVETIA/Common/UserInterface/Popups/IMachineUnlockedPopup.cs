/*
 * Declares the three results of a machine-unlocked popup, plus a level-up toaster variant that
 * adds a PlayNow event and a game subtype.
 */
using Slots.Common.API.Model.LobbyService.Games;

namespace ZALVETIA.Common.UserInterface.Popups
{
	public enum MachineUnlockedPopupResult
	{
		Closed,
        PlayNow,
        Later
    }
}

namespace ZALVETIA.Common.UserInterface.Popups.LevelUp
{
    public interface IMachineUnlockedToaster : ILevelUpToaster
    {
        event System.Action PlayNow;
        GameSubType GameSubType { get; }
    }
}
