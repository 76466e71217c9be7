/*
 * Describes one wheel: its id and WheelInfo, per-sector lists of indexes, prize types, values,
 * strings and states, a mapped bonus scene path and a scene component.
 */
using TelmeRia.Slot.Move.Controllers;
using TelmeRia.Slot.Scenes.FL.Scenes;
using Monosyne.Components;
using Slots.Common.API.Model.Machine;
using System.Collections.Generic;

namespace TelmeRia.Minigame.MiniGame196.Data
{
    public interface IWheelData
    {
        //Main Wheel Info infro
        int WheelId { get; }
        WheelInfo WheelInfo { get; }
        //Individual sector data
        List<int> WheelSectorIndexes { get; }
        List<BonusPrizeType> WheelSectorTypes { get; }
        List<double> WheelSectorValues { get; }
        List<string> WheelSectorStrings { get; }
        List<string> WheelSectorStates { get; }
        string MappedBonusScenePath { get; }
        
        /// <summary>
        /// The only settable member of the interface.
        /// </summary>
        GameComponent WheelScene { get; set; }
    }
}
