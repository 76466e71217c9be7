/*
 * End-of-free-spins popup that also switches between pages of its content. Init fills in the spin
 * count and win, posts the page event built from pageId, then posts the given state event to the
 * whole popup; InitializeComponents must have run first so that the pages node exists.
 */
using ZALVETIA.Common.UI.UserInterface.Popups.FreeSpins.End.V3;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Screen;
namespace TelmeRia.Slot.Slot.Slot283.FreeSpins
{
	public class Slot283EndFreeSpinsPopup : EndFreeSpinsPopup
	{
		private AbstractNode _popupPagesObject;

		public Slot283EndFreeSpinsPopup(ContainerNode node)
			: base(node)
		{
		}

		protected override void InitializeComponents()
		{
			base.InitializeComponents();
			_popupPagesObject = _sceneObject.FindById<AbstractNode>("pages");
		}

		public void Init(string state, int pageId, int count, double winAmount)
		{
			SetFreeSpinCount(count);
			SetWinAmount(winAmount);
			_popupPagesObject.PostStateMachineEvent($"page{pageId}");
			// Not awaited, so Init returns before the state transition finishes.
			_sceneObject.PostStateMachineEventAsync(state, _cancelationToken);
		}
	}
}
