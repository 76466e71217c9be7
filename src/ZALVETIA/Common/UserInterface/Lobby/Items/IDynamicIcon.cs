/*
 * Declares an icon identified by SlotId whose displayed node can be replaced.
 */
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UserInterface.Lobby.Items
{
    public interface IDynamicIcon
    {
        int SlotId { get; }
        void SetIcon(AbstractNode icon);
        bool IsFeatured { get; }
    }
}
