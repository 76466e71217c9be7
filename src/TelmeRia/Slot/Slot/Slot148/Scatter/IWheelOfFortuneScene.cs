using Monosyne.Scene.V3;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Slot.Slot.Slot148.Scatter.LinearWheel.DirectionHelpers;

namespace TelmeRia.Slot.Slot.Slot148.Scatter
{
    /// <summary>
    /// Provides maethod for controlling free msypins scene
    /// </summary>
    public interface IWheelOfFortuneScene
    {
        /// <summary>
        /// Moving wheel of fortune holder
        /// </summary>
        ControlNode Wheel { get; }

        /// <summary>
        /// Multipliers holders collection
        /// </summary>
        List<HolderItem> Holders { get; }

        /// <summary>
        /// Items which user can win
        /// </summary>
        List<IMovableItem> Items { get; }

        /// <summary>
        /// Holder where the wheel stops
        /// </summary>
        IStopHolderItem StopHolder { get; }

        /// <summary>
        /// Action which will execute when is detected last item in multipliers holder
        /// </summary>
        /// <param name="sector">detected multiplier sector</param>
        void WheelControllerSectorChanged(int sector);

        /// <summary>
        /// Action which will execute before rotate
        /// </summary>
        /// <param name="isRestore">Flag to set for restore</param>
        /// <returns> Task awaiter</returns>
        Task ExecuteActionBeforeRotateAsync(bool isRestore);

        /// <summary>
        /// Roteta process
        /// </summary>
        /// <returns>Task awaiter</returns>
        Task RotateAsync();

        /// <summary>
        /// Find and show win multiplier
        /// </summary>
        /// <returns>Task awaiter</returns>
        Task WinAsync();

        /// <summary>
        /// Hide feature scene
        /// </summary>
        /// <returns>Task awaiter</returns>
        Task HideAsync();
    }
}
