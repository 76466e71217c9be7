/*
 * Read-only map from int keys to wheel prizes.
 */
using System.Collections.Generic;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot248.Train {
    public interface ITrainPrizes {
        IReadOnlyDictionary<int, WheelPrize> AllPrizes { get; }
    }
}
