/*
 * Holds the same popup background holder as the group big view, plus a second holder for the item
 * background.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.UI.UserInterface.Odysseus.BigView
{
    public interface IDynamicItemBigView
    {
        ContainerNode PopupBackgroundHolder { get; }
        ContainerNode ItemBackgroundHolder { get; }
    }
}
