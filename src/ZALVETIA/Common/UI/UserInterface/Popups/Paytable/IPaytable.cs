/*
 * Paytable popup that raises OnOpened and exposes its transform model; it declares nothing else.
 */
using Monosyne.Models;
using Monosyne.Scene.V2.Controls;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.Visual;
using Newtonsoft.Json.Linq;
using Slots.Common.Models;
using Slots.Common.Scene;
using Slots.Common.Screen;
using Slots.Common.StagesBase;
using System;

namespace ZALVETIA.Common.UI.UserInterface.Popups.Paytable
{
    public interface IPaytable
    {
        event Action OnOpened;

        TransformModel TransformModelPaytable { get; }
    }
}
