using Slots.Android.Common;
using Android.Content;
using Slots.Android.Google;

namespace Slots.Android.Google
{
    public class AndroidGoogleApplicationMarketplace : AndroidApplicationMarketplace
    {
        public AndroidGoogleApplicationMarketplace(AndroidErrorEventStream errorEvent, Context ctx) : base(errorEvent, ctx)
        {

        }

        public override string MarketLinkTemplate
        {
            // Format string whose {0} takes the package id, so it opens the Play Store app rather
            // than a web page.
            get { return "market://details?id={0}"; }
        }
    }
}
