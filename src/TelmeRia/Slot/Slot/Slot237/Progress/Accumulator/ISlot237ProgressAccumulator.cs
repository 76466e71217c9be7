/*
 * Generic progress accumulator set from state data of type TData. It exposes an index, a wild id,
 * win and updated flags, and interval actions to activate, reset, win and update.
 */
using System;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot237.Progress.Accumulator {
    public interface ISlot237ProgressAccumulator<TData> {
        Int32 Index { get; }
        Int32 WildId { get; }
        Boolean IsWinState { get; }
        Boolean IsUpdatedState { get; }
        void SetProgressState(TData stateData);
        AbstractIntervalAction GetActivateAction();
        AbstractIntervalAction GetResetAction();
        AbstractIntervalAction GetWinAction();
        AbstractIntervalAction GetUpdateAction();
    }
}
