/*
 * Initializes paytable data from a dynamic page count and background sprite nodes.
 */
using Monosyne.Scene.V3;

namespace TelmeRia.Shared.SlotGame.Paytable
{
    public interface IPaytablePopup
    {
        void InitializePaytableData(int dynamicPagesCount, System.Collections.Generic.List<SpriteNode> backgroundImages);
    }
}
