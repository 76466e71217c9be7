/*
 * Binds the Java StringCallback type, whose single pass method takes one Java string and returns
 * nothing ("(Ljava/lang/String;)V"); a C# class implementing it receives the Java calls through
 * the handler on IStringCallbackInvoker.
 */
using System;

using Android.Runtime;


namespace Com.Galsazo.IxroLix.Popup
{
	[global::Android.Runtime.Register ("com/galsazo/one/reward/popup/StringCallback", "", "Com.Galsazo.IxroLix.Popup.IStringCallbackInvoker")]
	public unsafe interface IStringCallback : global::Android.Runtime.IJavaObject {
		[global::Android.Runtime.Register ("pass", "(Ljava/lang/String;)V", "GetPass_Ljava_lang_String_Handler:Com.Galsazo.IxroLix.Popup.IStringCallbackInvoker, IxroLix.Android.Bindings")]
		void Pass (string p0);
	}

}
