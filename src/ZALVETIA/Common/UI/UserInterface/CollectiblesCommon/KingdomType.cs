/*
 * Kingdom numbers 1 to 4, with StarConverter at 0 even though it is declared last.
 */
namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon
{
    public enum KingdomType
    {
        First = 1,
        Second = 2,
        Third = 3,
        Fourth = 4,
        StarConverter = 0
    }
}
