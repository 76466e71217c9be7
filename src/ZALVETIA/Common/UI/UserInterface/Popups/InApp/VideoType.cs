/*
 * Lists the two video types, Bik as 0 and Hls as 1.
 */
namespace ZALVETIA.Common.UI.UserInterface.Popups.InApp
{
    public enum VideoType
    {
        Bik = 0,
        Hls = 1
    }
}
