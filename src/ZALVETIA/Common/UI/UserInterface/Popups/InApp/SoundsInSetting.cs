/*
 * Tri-state sound setting with Unknown as 0; the enum is internal.
 */
using Monosyne.Scene.V2.Events.Pointer;

namespace ZALVETIA.Common.UI.UserInterface.Popups.InApp
{
    enum SoundsInSetting
    {
        Unknown,
        Enabled,
        Disabled
    }
}
