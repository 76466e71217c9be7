/*
 * Wraps one photo slot of an album page. It holds a photo node and an orientation node, both
 * driven by state-machine events, and exposes four holder containers to callers. ShowPhoto and
 * ShowNewPhotoAsync restore the photo node's draw order captured in the constructor before posting
 * their event, while ShowUnavailablePhoto sets it to -1 first. Orientation events go to a separate
 * node and do not touch draw order.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Ext;
using Slots.Common.Helpers;
using System.Threading.Tasks;
using System.Threading;

namespace ZALVETIA.Common.UI.UserInterface.Snaps
{
	public class SnapsAlbumPhoto
	{
		private readonly ControlNode _photoNode;
		private readonly ControlNode _orientationNode;
		/// <summary>
		/// The photo node's draw order at construction time, which BringToFront restores after
		/// SendToBack has replaced it with -1.
		/// </summary>
		private readonly int _defaultDrawOrder;

		public ContainerNode UnavailablePhotoHolder { get; }
		public ContainerNode PhotoHolder { get; }
		public ContainerNode SpecialPhotoFrameHolder { get; }
		public LinearLayoutGroupNode RewardHolder { get; }

		public SnapsAlbumPhoto(
			ControlNode photoNode,
			ControlNode orientationNode,
			ContainerNode unavailablePhotoHolder,
			ContainerNode photoHolder,
			ContainerNode specialPhotoFrameHolder,
			LinearLayoutGroupNode rewardHolder)
		{
			_photoNode = photoNode;
			_orientationNode = orientationNode;
			_defaultDrawOrder = _photoNode.DrawOrder;
			UnavailablePhotoHolder = unavailablePhotoHolder;
			PhotoHolder = photoHolder;
			SpecialPhotoFrameHolder = specialPhotoFrameHolder;
			RewardHolder = rewardHolder;
		}

		public void ShowPhoto()
		{
			BringToFront();
			_photoNode.PostStateMachineEvent("staticPhoto");
		}

		public void ShowUnavailablePhoto()
		{
			SendToBack();
			_photoNode.PostStateMachineEvent("empty");
		}

		public async Task ShowNewPhotoAsync(Task delay, CancellationToken cancellationToken)
		{
			// Waits for the caller's delay first, so the draw order changes and the "show" event
			// is posted only after it; cancellation during the wait skips both.
			await delay.WithCancellation(cancellationToken);
			BringToFront();
			await _photoNode.PostStateMachineEventAsync("show", cancellationToken);
		}

		public void SetOrientationLeft()
		{
			_orientationNode.PostStateMachineEvent("left");
		}

		public void SetOrientationRight()
		{
			_orientationNode.PostStateMachineEvent("right");
		}

		public void SetOrientationStraight()
		{
			_orientationNode.PostStateMachineEvent("straight");
		}

		private void SendToBack()
		{
			_photoNode.DrawOrder = -1;
		}

		private void BringToFront()
		{
			_photoNode.DrawOrder = _defaultDrawOrder;
		}
	}
}
