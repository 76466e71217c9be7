/*
 * Distinguishes the regular and VIP tutorial page variants; Regular is the zero default.
 */
namespace ZALVETIA.Common.UI.UserInterface.FortunesOdyssey.Tutorial
{
    public enum FortunesOdysseyTutorialPageType
    {
        Regular,
        Vip
    }
}
