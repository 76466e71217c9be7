/*
 * Adds overlays to icon holders and plays lock animations; all three operations are async and take
 * a CancellationToken so callers can stop them.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UserInterface.GameIconFactory;
using ZALVETIA.Common.UserInterface.GameIconFactory.SceneItems;

namespace ZALVETIA.Common.UI.Model.Rooms.OverlayControllers
{
	public interface IOverlayController
	{
		Task AddOverlayAsync(IOverlayHolder overlayHolder, IconOverlay type, CancellationToken token);

		/// <summary>
		/// Takes a slot id, a list of dynamic overlays and a forceLocked flag, while
		/// AddOverlayAsync adds a single overlay type.
		/// </summary>
		Task AddOverlaysAsync(long slotId, IOverlayHolder overlayHolder, IList<IconOverlay> dynamicOverlays, bool forceLocked, CancellationToken token);

		/// <summary>
		/// The level is passed as a string, not a number.
		/// </summary>
		Task ShowLockAnimationAsync(IOverlayHolder overlayHolder, string level, CancellationToken token);
	}
}
