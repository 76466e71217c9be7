/*
 * Two contracts for shared-room items. The base one is initialized with a holder node and machine
 * ids, and the jackpot variant also accepts a read-only collection of prize pools.
 */
using Monosyne.Scene.V3;
using System.Collections.Generic;

namespace ZALVETIA.Common.UI.UserInterface.Jackpot
{
    public interface ISharedRoomItem
    {
        IReadOnlyCollection<int> MachineIds { get; }

        bool IsFeatureEnabled { get; }

        void Initialize(ContainerNode holder, IReadOnlyCollection<int> machineIds);
    }

    public interface ISharedRoomJackpot : ISharedRoomItem
    {
        void UpdateJackpot(IReadOnlyCollection<Model.Jackpot.JackpotPoolInfo> prizePools);
    }
}
