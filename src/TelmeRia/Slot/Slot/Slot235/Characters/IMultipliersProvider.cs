/*
 * Applies a multiplier to a monster, gives the top multiplier for a stage id, and derives a
 * monster's progressive state from a spin response.
 */
using System;
using TelmeRia.Core.ReelNetAPI;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot235.Characters {
    interface IMultipliersProvider {
        void ApplyMultiplier(Monster monster);
        Double GetTopMultiplierForStage(Int32 stageId);
        ProgressiveState GetProgressiveState(Monster monster,
            SpinResponse response);
    }
}
