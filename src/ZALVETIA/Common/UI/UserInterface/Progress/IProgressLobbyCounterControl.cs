/*
 * Lobby counter with a scene node and separate progress setters for two slots.
 */
using ZALVETIA.Common.UI.Model.Progress;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.Progress
{
    public interface IProgressLobbyCounterControl
    {
        AbstractNode SceneNode { get; }

        void SetSlot1Progress(SlotProgress progress);
        void SetSlot2Progress(SlotProgress progress);
    }
}
