/*
 * Keeps every Slot203 builder registration unchanged and only reports sub-game id 284.
 */
using ZALVETIA.Common.UI;
using Monosyne.ContentSystem.Common;
using Monosyne.Core.Scene.V2;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot284BuilderModule : Slot203BuilderModule
    {
        protected override int SubGameId
        {
            get { return 284; }
        }
    }
}
