/*
 * Synchronizes with a list of wheel feature data items.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot205.Bugs {
    interface IWheelDataSynchronizer {
        void Synchronize(IList<WheelFeatureDataItem> data);
    }
}
