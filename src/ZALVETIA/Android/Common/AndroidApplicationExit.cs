/*
 * Asks the user to confirm exit in an Android yes/no dialog. It returns a task that completes with
 * true for Yes and with false for No or cancel.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using ZALVETIA.Common.Utils;

namespace ZALVETIA.Android.Common
{
	internal class AndroidApplicationExit : IApplicationExit
	{
		private readonly Context _context;

		public AndroidApplicationExit(Context context)
		{
			_context = context;
		}

		public Task<bool> PromptExit()
		{
			var taskCompletionSource = new TaskCompletionSource<bool>();

			var builder = new AlertDialog.Builder(_context);
			builder.SetMessage(ApplicationExitHelper.MessageText);
			builder.SetTitle(ApplicationExitHelper.TitleText);
			// TrySetResult lets only the first outcome complete the task; any later callback has
			// no effect.
			builder.SetPositiveButton(ApplicationExitHelper.YesText, new DialogEventListener(() => taskCompletionSource.TrySetResult(true)));
			builder.SetNegativeButton(ApplicationExitHelper.NoText, new DialogEventListener(() => taskCompletionSource.TrySetResult(false)));
			// Because the dialog is cancelable, the back key cancels it, which goes to the cancel
			// listener and gives false.
			builder.SetCancelable(true);
			builder.SetOnCancelListener(new DialogEventListener(() => taskCompletionSource.TrySetResult(false)));
			builder.Create().Show();

			return taskCompletionSource.Task;
		}
	}
}
