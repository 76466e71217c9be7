/*
 * Horizontal label alignment: Left is 0 and the default, followed by Center and Right.
 */
namespace Slots.Common.API.Model.LobbyService.InApp
{
    public enum InAppLabelAlign
    {
        Left,
        Center,
        Right,
    }
}
