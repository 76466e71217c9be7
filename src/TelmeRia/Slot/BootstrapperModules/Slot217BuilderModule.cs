/*
 * Reuses Slot118BuilderModule's registrations unchanged, except for reporting sub-game id 217.
 */
using Autofac.Core;

using TelmeRia.Shared;
using TelmeRia.Slot.Footer;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot217BuilderModule : Slot118BuilderModule
    {
        protected override int SubGameId => 217;
    }
}
