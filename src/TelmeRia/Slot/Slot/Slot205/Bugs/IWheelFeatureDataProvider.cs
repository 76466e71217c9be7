/*
 * Holds the current wheel feature data set, checks whether a set exists for a response and bet id,
 * and updates it for a given mode.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot205.Bugs {
    interface IWheelFeatureDataProvider {
        IList<WheelFeatureDataItem> CurrentSet { get; }
        bool CheckSetExist(SpinResponse response, int betId);
        void Update(SpinResponse response,
            WheelFeatureMode mode, int betId);
    }
}
