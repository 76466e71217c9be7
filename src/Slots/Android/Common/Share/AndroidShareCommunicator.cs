/*
 * Shares plain text through the system chooser. The task's result only says whether starting the
 * chooser threw; it does not say whether the user shared anything. CanShare is always true.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Runtime;
using XLog;
using Slots.Android.Common;
using Slots.Common.Share;

namespace Slots.Android.Common.Share
{
    public class AndroidShareCommunicator : IShareCommunicator
	{
		private static readonly Logger Log = LogManager.Default.GetLogger(nameof(AndroidShareCommunicator));

        private readonly global::Android.App.Activity _activity;

        public bool CanShare { get; } = true;

        public AndroidShareCommunicator(global::Android.App.Activity activity)
        {
            _activity = activity;
        }

        public Task<bool> ShareAsync(ShareTextRequest request)
        {
            var shareIntent = new Intent(Intent.ActionSend);
            shareIntent.SetType("text/plain");
            // Grants read access to any URI carried by the intent.
            shareIntent.SetFlags(ActivityFlags.GrantReadUriPermission);
            shareIntent.PutExtra(Intent.ExtraText, request.Text);

            // A blank or whitespace-only subject is left out of the extras.
            if(!string.IsNullOrWhiteSpace(request.Subject))
            {
                shareIntent.PutExtra(Intent.ExtraSubject, request.Subject);
            }

            try
            {
                // The chooser title is the subject, or empty when the subject is null; a
                // whitespace subject is still used as the title.
                _activity.StartActivity(Intent.CreateChooser(shareIntent, request.Subject ?? string.Empty));
            }
            catch(Exception ex)
            {
                Log.Error("Sharing data was not successful.", ex);
                // Failures are logged and reported as false rather than thrown.
                return Task.FromResult(false);
            }

            return Task.FromResult(true);
        }
    }
}
