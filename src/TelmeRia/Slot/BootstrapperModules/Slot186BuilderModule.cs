/*
 * Reuses all of Slot171BuilderModule's registrations, overriding only SubGameId with 186.
 */
using TelmeRia.Slot.BootstrapperModules;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot186BuilderModule : Slot171BuilderModule
    {
        protected override int SubGameId => 186;
    }
}
