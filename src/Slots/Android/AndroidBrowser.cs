/*
 * Opens a URI in whatever activity handles a view intent for it, using the stored context;
 * exceptions from Uri.Parse or StartActivity reach the caller.
 */
using BrivaRix.Android;
using Android.Content;
using Android.Net;
using Slots.Common;

namespace Slots.Android
{
    public class AndroidBrowser : IBrowser
    {
        private readonly Context _context;

        public AndroidBrowser (Context context)
        {
            _context = context;
        }

        public void BrowseUri(string uri)
        {
            var i = new Intent(Intent.ActionView, Uri.Parse(uri));
            _context.StartActivity (i);
        }
    }
}
