/*
 * Item kinds are named in lowercase, so ToString gives inapp and subs exactly.
 */
namespace InAppPurchases.GooglePlay.Model
{
    public enum ItemType
    {
        inapp,
        subs
    }
}
