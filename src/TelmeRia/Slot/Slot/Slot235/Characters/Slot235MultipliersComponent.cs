/*
 * Maps each monster to an entry in the progressive state list and reads that entry's
 * FREE_SPINS_WIN_MULTIPLIER checkpoint as its multiplier. Start-game states give the stored
 * multiplier, and spin states give the defeat progress.
 */
using System.Linq;
using TelmeRia.Slot.Components;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot235.Characters
{
	class Slot235MultipliersComponent : SlotComponent, IMultipliersProvider
	{
		const int StartProgressId = 4; // start progress id in progressive response list
		const int TopMultiplierId = 6;

		public void ApplyMultiplier(Monster monster)
		{
			var state = GetProgressiveState(monster, StartGameResponse);
			monster.Multiplier = GetMultiplier(state);
		}

		double GetMultiplier(ProgressiveState state)
		{
			// Throws if the state has no checkpoint of that win type.
			var checkpoint = state.checkpoints.First(x => x.winType == "FREE_SPINS_WIN_MULTIPLIER");
			return checkpoint.ValueAsDouble();
		}

		/// <summary>
		/// Returns multiplier for dragon (top monster) from stageId === levelId
		/// </summary>
		public double GetTopMultiplierForStage(int stageId)
		{
			var state = StartGameResponse.GetProgressiveState(10 + stageId);
			return GetMultiplier(state);
		}

		public ProgressiveState GetProgressiveState(Monster monster, SpinResponse response)
		{
			// Regular monsters use index 4 plus their id, so monster 3 uses index 7. Dragons also
			// add their stage, so stages 0, 1 and 2 use indices 10, 11 and 12. This matches 10 +
			// stageId in GetTopMultiplierForStage.
			var id = StartProgressId + monster.Id + (monster.Dragon ? monster.StageId : 0);
			return response.GetProgressiveState(id);
		}
	}
}
