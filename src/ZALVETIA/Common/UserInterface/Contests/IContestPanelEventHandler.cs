/*
 * Defines the contest panel states and a handler for play-new-contest and login requests.
 */
namespace ZALVETIA.Common.UserInterface.Contests
{
	public enum ContestState
	{
		Coming,
		Running,
		Ended,
		Login,
		None,
		LevelLimitation,
		NoRunning
	}

	public interface IContestPanelEventHandler
	{
		void OnPlayNewContest();
		void OnLogin();
	}
}
