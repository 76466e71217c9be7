/*
 * Registers everything Slot190BuilderModule registers and changes only the machine id, setting it
 * to 239.
 */
using Autofac;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot238;
using TelmeRia.Slot.SlotCommon;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.BootstrapperModules;

public class Slot239BuilderModule : Slot190BuilderModule
{
    /// <summary>
    /// Any base registration that reads MachineId gets 239 instead of the base value.
    /// </summary>
    protected override int MachineId => 239;
}
