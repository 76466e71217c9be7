/*
 * Binds an InlineJackpotRoomModel to the two-machine row. It builds a jackpot counter through the
 * model's factory and passes each pool update to the matching counter setter. SetData drops the
 * previous model's subscription before subscribing to the new model. Dispose removes the
 * subscription.
 */
using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels;
using ZALVETIA.Common.UI.UserInterface.Jackpot;
using ZALVETIA.Common.UI.Model.Jackpot;

namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items.LobbyInlineMachines
{
	public class LobbyInline2MachinesJackpotHolder : LobbyInline2MachinesBaseHolder<InlineJackpotRoomModel>
	{
		IJackpotLobbyCounterControl _counter;
		InlineJackpotRoomModel _model;

		public LobbyInline2MachinesJackpotHolder(ContainerNode root) : base(root) { }

		public override void SetData(InlineJackpotRoomModel model)
		{
			// _model still holds the previous model here, so the unsubscribe reaches the old one.
			// On the first call it is null and only the holder is cleared.
			ResetHolders();
			_model = model;
			model.JackpotModel.SubscribeOnUpdate(JackpotUpdated);
			_counter = model.ControlFactory.Invoke();

			if (_counter != null)
				_jackpotHolder.AddChild(_counter.SceneNode);
			// Icon1 and Icon2 must be assigned before SetData, since it calls into them directly.
			Icon1.SetData(model.Slot1);
			Icon2.SetData(model.Slot2);
		}

		void JackpotUpdated(JackpotPoolName name, double prize)
		{
			// When the factory gave null in SetData, each update tries it again. Once a counter
			// exists, it is kept.
			_counter = _counter ?? _model.ControlFactory();
			if (_counter == null)
				return;

			// Pool names not listed here are ignored.
			switch(name)
			{
				case JackpotPoolName.Minor:
					_counter.SetMinorPrizePool(prize);
					break;
				case JackpotPoolName.Major:
					_counter.SetMajorPrizePool(prize);
					break;
				case JackpotPoolName.Grand:
					_counter.SetGrandPrizePool(prize); 
					break;
				case JackpotPoolName.Super:
					_counter.SetSuperPrizePool(prize);
					break;
				case JackpotPoolName.Ultimate:
					_counter.SetUltimatePrizePool(prize);
					break;
			}
		}

		void ResetHolders()
		{
			_jackpotHolder.RemoveAllChildren();
			_model?.JackpotModel.UnsubscribeOnUpdate(JackpotUpdated);
		}
		
		protected override void Dispose(bool disposing)
		{
			// This stops the jackpot model from calling JackpotUpdated on a disposed control.
			_model?.JackpotModel.UnsubscribeOnUpdate(JackpotUpdated);
			base.Dispose(disposing);
		}
	}
}
