/*
 * Opens the app's store listing by formatting the subclass-supplied MarketLinkTemplate with the
 * package name and launching it as a view intent; update and rate-dialog requests open the same
 * page.
 */
using System;
using XLog;
using BrivaRix.Android;
using Android.Content;
using Android.Net;
using Slots.Android.Common;
using Slots.Common;
using Uri = Android.Net.Uri;

namespace Slots.Android
{
    public abstract class AndroidApplicationMarketplace : IApplicationMarketplace
    {
        private readonly AndroidErrorEventStream _errorsEventStream;
        private readonly Context _context;

        public abstract string MarketLinkTemplate {get;}

        protected AndroidApplicationMarketplace(AndroidErrorEventStream errorsEventStream, Context ctx)
        {
            _errorsEventStream = errorsEventStream;
            _context = ctx;
        }

        public void OpenRatePage()
        {
            var url = string.Format(MarketLinkTemplate, _context.ApplicationInfo.PackageName);
            
            try
            {
                var intent = new Intent(Intent.ActionView, Uri.Parse(url));
                _context.StartActivity(intent);
            }
            catch (Exception e)
            {
                // A launch failure is reported to the error stream together with the URL instead
                // of being thrown to the caller.
                _errorsEventStream.OpenRatePageError("Failed to open rate page " + url, e);
            }
        }

        public void OpenUpdatePage()
        {
            OpenRatePage();
        }

        public void OpenRateDialog()
        {
            OpenRatePage();
        }

        /// <summary>
        /// Reported as true unconditionally.
        /// </summary>
        public bool IsUpdateAvailable => true;
    }
}
