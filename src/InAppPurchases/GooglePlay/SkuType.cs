/*
 * Extension methods convert between SkuType and Model.ItemType in both directions, with one
 * mapping for each named member.
 */
namespace InAppPurchases.GooglePlay
{
    public static class SkuTypeExtensions
    {
        public static Model.ItemType ToItemType(this SkuType type)
        {
            switch (type)
            {
                case SkuType.InApp:
                    return Model.ItemType.inapp;
                case SkuType.Subscription:
                    return Model.ItemType.subs;
                // Any other SkuType, such as None, falls back to inapp, so None converted there
                // and back comes out as InApp.
                default:
                    return Model.ItemType.inapp;
            }
        }
    }

    public static class ItemTypeExtensions
    {
        public static SkuType ToSkuType(this Model.ItemType type)
        {
            switch (type)
            {
                case Model.ItemType.inapp:
                    return SkuType.InApp;
                case Model.ItemType.subs:
                    return SkuType.Subscription;
                // Values outside the two members, such as (ItemType)5, map to SkuType.None rather
                // than to a default kind.
                default:
                    return SkuType.None;
            }
        }
    }
}
