using Monosyne.Scene.V3;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.SetPickerPopup
{
    /// <summary>
    /// The check box over one item holder of AlbumItemPickerPopupBase's card picker.
    /// </summary>
    public class ItemHolderCheckBox : UiControl
    {
        public ItemHolderCheckBox(AbstractNode rootNode) : base(rootNode)
        {
        }
    }
}
