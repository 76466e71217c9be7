/*
 * Exposes two container placeholders, one for a bar and one for a timer.
 */
using Monosyne.Scene.V3;


namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items
{
    public interface IOverlayingButton
    {
        ContainerNode BarPlaceholder { get; }
        ContainerNode TimerPlaceholder { get; }
    }
}
