/*
 * Binds a Java status object holding flags, a current status id and a post-expiration status id,
 * several long point and time counters, and two string account fields. Each member is a getter
 * routed through IStatusModelInvoker by its Register entry. IIxroLixResponseModel.Status returns
 * this type.
 */
using System;

using Android.Runtime;


namespace Com.Galsazo.IxroLix.Models
{
	[global::Android.Runtime.Register ("com/galsazo/one/reward/models/IStatusModel", "", "Com.Galsazo.IxroLix.Models.IStatusModelInvoker")]
	public unsafe interface IStatusModel : global::Android.Runtime.IJavaObject {

		bool IsTotalRewardsAccountAttached {
			[global::Android.Runtime.Register ("isTotalRewardsAccountAttached", "()Z", "GetIsTotalRewardsAccountAttachedHandler:Com.Galsazo.IxroLix.Models.IStatusModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		/// <summary>
		/// IsTrEnabled binds isTrEnabled, while TrEnabled below binds getTrEnabled; they are two
		/// distinct Java methods with separate handlers, and this binding does not make them return
		/// the same value.
		/// </summary>
		bool IsTrEnabled {
			[global::Android.Runtime.Register ("isTrEnabled", "()Z", "GetIsTrEnabledHandler:Com.Galsazo.IxroLix.Models.IStatusModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		/// <summary>
		/// LastStatusChangeTime and StatusExpiration are Java longs ("()J"), and this binding sets
		/// no time unit for them.
		/// </summary>
		long LastStatusChangeTime {
			[global::Android.Runtime.Register ("getLastStatusChangeTime", "()J", "GetGetLastStatusChangeTimeHandler:Com.Galsazo.IxroLix.Models.IStatusModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		long StatusExpiration {
			[global::Android.Runtime.Register ("getStatusExpiration", "()J", "GetGetStatusExpirationHandler:Com.Galsazo.IxroLix.Models.IStatusModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		/// <summary>
		/// StatusId and StatusIdPostExpiration are Java ints, the same type as
		/// IStatusBracketModel.StatusId and IStatusChangeModel.PreviousStatusId.
		/// </summary>
		int StatusId {
			[global::Android.Runtime.Register ("getStatusId", "()I", "GetGetStatusIdHandler:Com.Galsazo.IxroLix.Models.IStatusModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		int StatusIdPostExpiration {
			[global::Android.Runtime.Register ("getStatusIdPostExpiration", "()I", "GetGetStatusIdPostExpirationHandler:Com.Galsazo.IxroLix.Models.IStatusModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		/// <summary>
		/// All four StatusPoints properties are Java longs, the same width as
		/// IStatusBracketModel.MinPoints.
		/// </summary>
		long StatusPoints {
			[global::Android.Runtime.Register ("getStatusPoints", "()J", "GetGetStatusPointsHandler:Com.Galsazo.IxroLix.Models.IStatusModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		long StatusPointsExpiration {
			[global::Android.Runtime.Register ("getStatusPointsExpiration", "()J", "GetGetStatusPointsExpirationHandler:Com.Galsazo.IxroLix.Models.IStatusModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		long StatusPointsInCurrentYear {
			[global::Android.Runtime.Register ("getStatusPointsInCurrentYear", "()J", "GetGetStatusPointsInCurrentYearHandler:Com.Galsazo.IxroLix.Models.IStatusModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		long StatusPointsUntilStatusUp {
			[global::Android.Runtime.Register ("getStatusPointsUntilStatusUp", "()J", "GetGetStatusPointsUntilStatusUpHandler:Com.Galsazo.IxroLix.Models.IStatusModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		/// <summary>
		/// TrAccountId and TrNumber are Java strings and come back as null when the Java getter
		/// returns null.
		/// </summary>
		string TrAccountId {
			[global::Android.Runtime.Register ("getTrAccountId", "()Ljava/lang/String;", "GetGetTrAccountIdHandler:Com.Galsazo.IxroLix.Models.IStatusModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		/// <summary>
		/// TrEnabled is declared "()Z" with a get prefix, unlike the isX getters in this interface.
		/// </summary>
		bool TrEnabled {
			[global::Android.Runtime.Register ("getTrEnabled", "()Z", "GetGetTrEnabledHandler:Com.Galsazo.IxroLix.Models.IStatusModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		string TrNumber {
			[global::Android.Runtime.Register ("getTrNumber", "()Ljava/lang/String;", "GetGetTrNumberHandler:Com.Galsazo.IxroLix.Models.IStatusModelInvoker, IxroLix.Android.Bindings")]
			get;
		}
	}
}
