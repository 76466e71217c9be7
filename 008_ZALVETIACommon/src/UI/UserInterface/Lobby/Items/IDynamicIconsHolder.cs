using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Extensions;
using Monosyne.Scene.V3.Widgets;
using ZALVETIA.Common.UI.Cache;
using ZALVETIA.Common.UI.Common.Enums;
using ZALVETIA.Common.UI.Helpers.Extensions;
using ZALVETIA.Common.UI.Models.HighLimitRoom;
using ZALVETIA.Common.UI.Services.SpecialCalendar;
using ZALVETIA.Common.UI.UserInterface.Maintenance.Components.MachineIcon;
using System.Collections.Generic;
using static ZALVETIA.Common.UI.LayoutConstants;
using ReelsEngine.Cache;
using Monosyne.Scene.V3.Drawable;
using Monosyne.Scene.V3.Helpers;
using ZALVETIA.Common.UserInterface.Lobby.Items;

namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items
{
    /// <summary>
    /// Exposes the lobby icons whose content is loaded dynamically.
    /// </summary>
    public interface IDynamicIconsHolder
    {
        IEnumerable<IDynamicIcon> Icons { get; }
    }
}
