/*
 * Base contract for a VIP box chat message that exposes its layout blob and its multiline output
 * text.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.UI.UserInterface.VipBox
{
    public interface IVipBoxMessageBaseItem
    {
        LinearLayoutGroupNode Blob { get; }
        MultilineBitmapTextNode OutputText { get; }
    }
}
