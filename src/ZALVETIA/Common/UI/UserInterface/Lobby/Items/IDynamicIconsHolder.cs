/*
 * Exposes the held icons as an IEnumerable of IDynamicIcon, so callers can enumerate them, but
 * this interface offers no way to add or remove icons.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Extensions;
using Monosyne.Scene.V3.Widgets;
using System.Collections.Generic;
using Monosyne.Scene.V3.Drawable;
using Monosyne.Scene.V3.Helpers;
using ZALVETIA.Common.UserInterface.Lobby.Items;

namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items
{
    public interface IDynamicIconsHolder
    {
        IEnumerable<IDynamicIcon> Icons { get; }
    }
}
