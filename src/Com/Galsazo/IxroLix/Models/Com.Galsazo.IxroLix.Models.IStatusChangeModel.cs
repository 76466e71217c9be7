/*
 * Binds a Java status-change record that pairs an ITransactionEventModel with the previous status
 * id, both read through getters routed to IStatusChangeModelInvoker. It reaches C# through
 * IIxroLixResponseModel.StatusChangeEvent.
 */
using Android.Runtime;


namespace Com.Galsazo.IxroLix.Models
{
	[global::Android.Runtime.Register ("com/galsazo/one/reward/models/IStatusChangeModel", "", "Com.Galsazo.IxroLix.Models.IStatusChangeModelInvoker")]
	public unsafe interface IStatusChangeModel : global::Android.Runtime.IJavaObject {

		global::Com.Galsazo.IxroLix.Models.ITransactionEventModel Event {
			[global::Android.Runtime.Register ("getEvent", "()Lcom/galsazo/one/reward/models/ITransactionEventModel;", "GetGetEventHandler:Com.Galsazo.IxroLix.Models.IStatusChangeModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		/// <summary>
		/// This is a Java int ("()I"), the same type as IStatusModel.StatusId.
		/// </summary>
		int PreviousStatusId {
			[global::Android.Runtime.Register ("getPreviousStatusId", "()I", "GetGetPreviousStatusIdHandler:Com.Galsazo.IxroLix.Models.IStatusChangeModelInvoker, IxroLix.Android.Bindings")]
			get;
		}
	}

}
