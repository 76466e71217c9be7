/*
 * Challenges indicator that runs in machine or lobby mode, as IndicatorMode records. Callers show
 * it, hide it asynchronously, update it from a ChallengeInfo or a progress event, and switch
 * between challenges. Toasters for a completed mission, mission progress and a newly available
 * challenge are awaitable, and each takes a cancellation token. The click, long-click and
 * view-available events report the ChallengeType involved.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.Model.Challenges;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.Challenges;
using Slots.Common.Events.Challenges;
using XLog;

namespace ZALVETIA.Common.UI.UserInterface.Challenges
{
	public interface IChallengesIndicatorScreen: IDisposable
	{
		event Action<ChallengeType> ClickAction;
		event Action<ChallengeType> LongClickAction;
		event Action<ChallengeType> ViewAvailableChallengeAction;

		AbstractNode IndicatorNode { get; }
		bool NodeDisabled { get; set; }
		bool IsIndicatorSwipeHidden { get; set; }
		IndicatorMode IndicatorMode { get; }
		ChallengesGroup ChallengesGroup { get; }
		bool Hidden { get; set; }

		void ShowAsync(CancellationToken cancellationToken);
		bool ShowTooltip();
		Task HideAsync(CancellationToken token); 
		void UpdateIndicator(ChallengeInfo challengeInfo);
		Task ShowMissionCompletedToasterAsync(ChallengeInfo challengeInfo, ChallengeMission challengeMission, int completedMissions, CancellationToken token);
		Task ShowMissionProgressToasterAsync(ChallengeMission missionInfo, CancellationToken token);
		Task ShowChallengeAvailableToasterAsync(ChallengeInfo challengeInfo, CancellationToken token);
		/// <summary>
		/// When manualSwitch is omitted it defaults to false.
		/// </summary>
		void SwitchToNextChallenge(ChallengeInfo challengeInfo, bool manualSwitch = false);
		void UpdateIndicatorProgress(UpdateIndicatorProgressEvent message);
	}
	
	/// <summary>
	/// The two places the indicator runs: inside a machine or in the lobby.
	/// </summary>
	public enum IndicatorMode
	{
		Machine,
		Lobby
	}
}
