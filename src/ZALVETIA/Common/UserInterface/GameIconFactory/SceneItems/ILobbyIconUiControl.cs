/*
 * Declares the lobby game icon control and its helpers. An icon exposes its scene node and button,
 * and it adds or removes overlays by IconOverlay kind, with separate members for lock, challenge,
 * custom stamp, jackpot and badge overlays. IOverlayHolder is a lower-level holder keyed the same
 * way. ILobbyLockOverlayUiControl is a disposable lock overlay that is shown with a level string
 * and hidden.
 */
using System;
using ZALVETIA.Common.API.Progress;
using ZALVETIA.Common.UI.UserInterface.GameIconFactory.SceneItems;
using ZALVETIA.Common.UserInterface.MonosyneV1;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.API.Model.Challenges;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UserInterface.GameIconFactory.SceneItems
{
	public interface IOverlayHolder
	{
		void MakeGolden();
		void AddLockOverlay(string level, AbstractNode overlay);
		void AddOverlay(IconOverlay type, AbstractNode overlay);
		void RemoveOverlay(IconOverlay type);

		void ResetHolders();
	}

	public interface ILobbyIconUiControl : IDisposable
	{
		AbstractNode Node { get; }      
		ButtonNode Button { get; set; }
		void AddOverlay(IconOverlay overlay);
		void RemoveOverlay(IconOverlay overlay);
		void AddCustomStampOverlay(SlotCustomStampIconUiControl stamp);
		void AddChallengeOverlay(ChallengeType type);
        Task AddCollectiblesBadgeOverlayAsync(IconOverlay overlay);
        Task AddCraftingBadgeOverlayAsync();
		void AddLockOverlay(string level);
		/// <summary>
		/// Returns a lock overlay control of the type that AddLockAnimation accepts together with a
		/// level string.
		/// </summary>
		ILobbyLockOverlayUiControl CreateLockTitleOverlay();
        void AddLockAnimation(ILobbyLockOverlayUiControl sceneItem, string level);
		void MakeGolden();
		void CreateProgressBar(DownloadingState state, float offset);
        void JackpotUpdate(string prizePool);
        void AddJackpotOverlay();
        void RemoveJackpotOverlay();
        void AddJackpotMissionOverlay();
        void RemoveJackpotMissionIconOverlay();
	}

	public interface ILobbyLockOverlayUiControl : IDisposable
	{
		AbstractNode Node { get; }
		void Show(string level);
		void Hide();
	}
}
