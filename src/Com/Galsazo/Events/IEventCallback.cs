using System;
using Android.Runtime;

namespace Com.Galsazo.Events {

	/// <summary>
	/// Java interface binding; the third Register argument names the invoker type Mono.Android uses
	/// to wrap Java implementations, so renaming that type breaks callbacks.
	/// </summary>
	[Register ("com/galsazo/events/EventCallback", "", "Com.Galsazo.Events.IEventCallbackInvoker")]
	public interface IEventCallback : IJavaObject, IDisposable
	{

		/// <summary>
		/// Signature "(Lcom/galsazo/events/Event;)V" must match the Java method exactly or JNI
		/// lookup fails at runtime.
		/// </summary>
		[Register ("pass", "(Lcom/galsazo/events/Event;)V", "GetPass_Lcom_galsazo_events_Event_Handler:Com.Galsazo.Events.IEventCallbackInvoker, IxroLix.Android.Bindings")]
		void Pass (Event e);

	}
}
