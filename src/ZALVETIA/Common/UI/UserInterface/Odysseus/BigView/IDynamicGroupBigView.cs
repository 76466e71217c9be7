/*
 * Exposes a single container that holds a popup background.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.UI.UserInterface.Odysseus.BigView
{
    public interface IDynamicGroupBigView
    {
        ContainerNode PopupBackgroundHolder { get; }
    }
}
