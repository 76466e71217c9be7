/*
 * Binds a Java transaction event that has string amount, currency, source, source app and
 * transaction id fields plus a long timestamp. Each member is a getter routed through
 * ITransactionEventModelInvoker. IStatusChangeModel.Event returns this type.
 */
using System;

using Android.Runtime;

namespace Com.Galsazo.IxroLix.Models
{
	[global::Android.Runtime.Register ("com/galsazo/one/reward/models/ITransactionEventModel", "", "Com.Galsazo.IxroLix.Models.ITransactionEventModelInvoker")]
	public unsafe interface ITransactionEventModel : global::Android.Runtime.IJavaObject {

		/// <summary>
		/// Amount is a Java string, not a number, so callers must parse it before doing arithmetic
		/// and must choose their own parsing rules.
		/// </summary>
		string Amount {
			[global::Android.Runtime.Register ("getAmount", "()Ljava/lang/String;", "GetGetAmountHandler:Com.Galsazo.IxroLix.Models.ITransactionEventModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		string Currency {
			[global::Android.Runtime.Register ("getCurrency", "()Ljava/lang/String;", "GetGetCurrencyHandler:Com.Galsazo.IxroLix.Models.ITransactionEventModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		string Source {
			[global::Android.Runtime.Register ("getSource", "()Ljava/lang/String;", "GetGetSourceHandler:Com.Galsazo.IxroLix.Models.ITransactionEventModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		string SourceApp {
			[global::Android.Runtime.Register ("getSourceApp", "()Ljava/lang/String;", "GetGetSourceAppHandler:Com.Galsazo.IxroLix.Models.ITransactionEventModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		/// <summary>
		/// This is a Java long ("()J"), declared the same way as IIxroLixResponseModel.Timestamp.
		/// </summary>
		long Timestamp {
			[global::Android.Runtime.Register ("getTimestamp", "()J", "GetGetTimestampHandler:Com.Galsazo.IxroLix.Models.ITransactionEventModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		string TransactionId {
			[global::Android.Runtime.Register ("getTransactionId", "()Ljava/lang/String;", "GetGetTransactionIdHandler:Com.Galsazo.IxroLix.Models.ITransactionEventModelInvoker, IxroLix.Android.Bindings")]
			get;
		}
	}
}
