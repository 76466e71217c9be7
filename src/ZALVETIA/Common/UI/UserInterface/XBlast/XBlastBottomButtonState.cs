/*
 * Lists the two states the XBlast bottom button can show.
 */
namespace ZALVETIA.Common.UI.UserInterface.XBlast
{
    public enum XBlastBottomButtonState
    {
        Continue,
        Buy
    }
}
