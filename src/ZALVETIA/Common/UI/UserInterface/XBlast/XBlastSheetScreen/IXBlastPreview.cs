/*
 * XBlast preview contract that exposes two tooltip text nodes.
 */
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.XBlast.XBlastSheetScreen
{
    public interface IXBlastPreview
    {
        BitmapTextNode TooltipTxt1 { get; }
        BitmapTextNode TooltipTxt2 { get; }
    }
}
