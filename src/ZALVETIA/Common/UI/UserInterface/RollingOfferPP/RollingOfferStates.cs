/*
 * Offer states Before, After and Lock, numbered 0, 1 and 2.
 */
namespace ZALVETIA.Common.UI.UserInterface.RollingOfferPP
{
    public enum RollingOfferStates
    {    
        Before=0,
        After,
        Lock
    }
}
