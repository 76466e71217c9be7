/*
 * Background for an album group page, with a scene node, a completed-state toggle and an intro
 * animation.
 */
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.GroupPages
{
	public interface IAlbumGroupBackgroundUiControl
	{
		AbstractNode Scene { get; }

		void SetCompletedState(bool groupCompleted);
		void ShowIntroAnimation();
	}
}
