/*
 * Initialized with the machine environment; FindIcons maps a progressive state to a list of icon
 * indices.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Components.ProgressPanel.IconsFinders
{
   public interface IProgressIconsFinder
   {
      void Initialize(MachineEnvironment machineEnvironment);
      IList<IconIndex> FindIcons(ProgressiveState progressiveState);
   }
}
