/*
 * Reuses every Slot196BuilderModule registration and changes only the reported machine id.
 */
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Footer;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot215BuilderModule : Slot196BuilderModule
    {
        protected override int MachineId => 215;
    }
}
