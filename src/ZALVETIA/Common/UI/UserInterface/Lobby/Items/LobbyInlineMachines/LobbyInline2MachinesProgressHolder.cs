/*
 * Row view for an inline progress room. SetData drops the previous binding, subscribes to the new
 * model's progress feed, puts a counter control in the jackpot holder and binds both icons, then
 * pushes the current progress once. Later updates arrive through ProgressUpdated, which writes
 * each slot's progress to the counter. Dispose unsubscribes from the last bound model.
 */
namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items.LobbyInlineMachines
{
	using Monosyne.Scene.V3;
	using Slots.Common.Scene.Resources;
	using Slots.Common.Screen;
	using Slots.Common.Models;
	using BindingModels;
	using Progress;

	public class LobbyInline2MachinesProgressHolder : LobbyInline2MachinesBaseHolder<InlineProgressRoomModel>
	{
		private IProgressLobbyCounterControl _counter;
		private InlineProgressRoomModel _model;

		public LobbyInline2MachinesProgressHolder(ContainerNode root) : base(root)
		{
		}

		public override void SetData(InlineProgressRoomModel model)
		{
			// Runs before _model is replaced, so the old model's subscription is the one removed.
			ResetHolders();
			_model = model;
			model.ProgressModel.SubscribeOnUpdate(ProgressUpdated);
			// A new counter is built on every SetData call; a null result leaves the holder empty.
			_counter = model.ControlFactory();
			if (_counter != null)
			{
				_jackpotHolder.AddChild(_counter.SceneNode);
			}

			Icon1.SetData(model.Slot1);
			Icon2.SetData(model.Slot2);
			// Pushes the stored value immediately, because the subscription only reports later
			// changes.
			ProgressUpdated(model.ProgressModel.Progress);
		}

		private void ProgressUpdated(Model.Progress.ProgressInfo progress)
		{
			// When no counter exists yet, the factory is tried again on each update, and the
			// update is skipped if it still returns null.
			_counter = _counter ?? _model.ControlFactory();
			if (_counter == null)
			{
				return;
			}
			_counter.SetSlot1Progress(progress.Slot1Progress);
			_counter.SetSlot2Progress(progress.Slot2Progress);
		}

		private void ResetHolders()
		{
			// Removes the previous counter node before a new one is added.
			_jackpotHolder.RemoveAllChildren();
			_model?.ProgressModel.UnsubscribeOnUpdate(ProgressUpdated);
		}

		protected override void Dispose(bool disposing)
		{
			_model?.ProgressModel.UnsubscribeOnUpdate(ProgressUpdated);
			base.Dispose(disposing);
		}
	}

}
