/*
 * Adapts a single Action to both the dialog click and cancel listener interfaces. The
 * Java.Lang.Object base lets the instance be passed to the Android dialog APIs.
 */
using System;
using Android.Content;

namespace ZALVETIA.Android.Common
{
	internal class DialogEventListener : Java.Lang.Object, IDialogInterfaceOnClickListener, IDialogInterfaceOnCancelListener
	{
		private readonly Action _action;

		public DialogEventListener(Action action)
		{
			_action = action;
		}

		/// <summary>
		/// The button index is ignored, so each button needs its own listener instance.
		/// </summary>
		public void OnClick(IDialogInterface dialog, int which)
		{
			_action();
		}

		public void OnCancel(IDialogInterface dialog)
		{
			_action();
		}
	}
}
