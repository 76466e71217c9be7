/*
 * Large external bonus game icon, with its text lines as bitmap text nodes and SetIcon to place a
 * layout element.
 */
using System.Collections.Generic;
using Monosyne.Scene.V3;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.BenefitIconsUnified
{
    public interface IExternalBonusGameBigIcon
    {
        List<BitmapTextNode> TextLines { get; }
        
        void SetIcon(LayoutElementUiControlBase layout);
    }
}
