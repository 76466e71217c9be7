/*
 * Finds grid icon positions for the given icon ids once it is bound to a machine environment;
 * params lets callers pass the ids inline.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot134.SubstituteWild
{
    /// <summary>
    /// Finder for icons on grid
    /// </summary>
    public interface IIconsFinder
    {
        void Initialize(MachineEnvironment machineEnvironment);
        IList<IconIndex> FindIcons(params int[] icons);
    }
}
