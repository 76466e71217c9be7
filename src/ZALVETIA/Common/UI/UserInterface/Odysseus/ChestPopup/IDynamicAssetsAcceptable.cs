/*
 * Exposes four container holders, for background, border, button and flag nodes.
 */
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.Odysseus.ChestPopup
{
    public interface IDynamicAssetsAcceptable
    {
        ContainerNode BackgroundHolder { get; }
        ContainerNode BorderHolder { get; }
        ContainerNode ButtonHolder { get; }
        ContainerNode FlagHolder { get; }
    }
}
