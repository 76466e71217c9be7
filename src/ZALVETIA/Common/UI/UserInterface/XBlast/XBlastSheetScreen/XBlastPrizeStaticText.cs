/*
 * Binds a layout element control to the prize static-text scene object and adds no behavior of its
 * own.
 */
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Models;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.XBlast.XBlastSheetScreen
{
    [SceneResource("XBlast/XBlastGameSheet/blastOfPrizeStaticText.object")]
    public class XBlastPrizeStaticText : LayoutElementUiControl
    {
        public XBlastPrizeStaticText(BoundsLayoutElementNode rootNode) : base(rootNode)
        {
        }
    }
}
