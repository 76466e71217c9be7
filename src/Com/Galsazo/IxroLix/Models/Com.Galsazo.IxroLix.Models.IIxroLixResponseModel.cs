/*
 * Exposes a Java reward response object to C# as a read-only interface in which every member is a
 * getter bound to one Java method by a Register attribute. Each Register entry gives the Java
 * method name and its JNI signature, and names a handler on IIxroLixResponseModelInvoker in the
 * IxroLix.Android.Bindings assembly that the runtime uses to connect the call. Nested values such
 * as Config, Status, StatusChangeEvent or PromotionsModel come back as further bound interfaces
 * from this namespace. Reading a deep value therefore chains several Java getter calls rather than
 * reading managed fields.
 */
using System;
using System.Collections.Generic;

using Android.Runtime;


namespace Com.Galsazo.IxroLix.Models
{
	/// <summary>
	/// The Java type name here sits in a package that differs from the C# namespace; JNI looks the
	/// type up by this string, so it must match the Java side exactly.
	/// </summary>
	[global::Android.Runtime.Register ("com/galsazo/one/reward/models/IIxroLixResponseModel", "", "Com.Galsazo.IxroLix.Models.IIxroLixResponseModelInvoker")]
	public unsafe interface IIxroLixResponseModel : global::Android.Runtime.IJavaObject {
		string ApiVersion {
			// "()Ljava/lang/String;" is a no-argument Java method returning a string, marshalled
			// to a C# string that is null when Java returns null.
			[global::Android.Runtime.Register ("getApiVersion", "()Ljava/lang/String;", "GetGetApiVersionHandler:Com.Galsazo.IxroLix.Models.IIxroLixResponseModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		global::Com.Galsazo.IxroLix.Models.IAppRewardsModel AppRewards {
			[global::Android.Runtime.Register ("getAppRewards", "()Lcom/galsazo/one/reward/models/IAppRewardsModel;", "GetGetAppRewardsHandler:Com.Galsazo.IxroLix.Models.IIxroLixResponseModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		global::Com.Galsazo.IxroLix.Models.IIxroLixConfigModel Config {
			[global::Android.Runtime.Register ("getConfig", "()Lcom/galsazo/one/reward/models/IIxroLixConfigModel;", "GetGetConfigHandler:Com.Galsazo.IxroLix.Models.IIxroLixResponseModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		global::Com.Galsazo.IxroLix.Models.IExchangeRateModel ExchangeRate {
			[global::Android.Runtime.Register ("getExchangeRate", "()Lcom/galsazo/one/reward/models/IExchangeRateModel;", "GetGetExchangeRateHandler:Com.Galsazo.IxroLix.Models.IIxroLixResponseModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		/// <summary>
		/// "()J" marks a Java long, so Expiration and Timestamp keep their full 64-bit range in C#.
		/// </summary>
		long Expiration {
			[global::Android.Runtime.Register ("getExpiration", "()J", "GetGetExpirationHandler:Com.Galsazo.IxroLix.Models.IIxroLixResponseModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		/// <summary>
		/// Java boolean getters named isX are declared "()Z", and the C# property keeps the Is
		/// prefix.
		/// </summary>
		bool IsMessagesEnabled {
			[global::Android.Runtime.Register ("isMessagesEnabled", "()Z", "GetIsMessagesEnabledHandler:Com.Galsazo.IxroLix.Models.IIxroLixResponseModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		bool IsObsoleteApi {
			[global::Android.Runtime.Register ("isObsoleteApi", "()Z", "GetIsObsoleteApiHandler:Com.Galsazo.IxroLix.Models.IIxroLixResponseModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		/// <summary>
		/// The JNI signature only says java.util.List, so the element type IPromotionModel comes
		/// from this C# declaration, not from the Java signature.
		/// </summary>
		global::System.Collections.Generic.IList<global::Com.Galsazo.IxroLix.Models.IPromotionModel> Promotions {
			[global::Android.Runtime.Register ("getPromotions", "()Ljava/util/List;", "GetGetPromotionsHandler:Com.Galsazo.IxroLix.Models.IIxroLixResponseModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		/// <summary>
		/// PromotionsModel and Promotions are separate Java getters, and IPromotionsModel has its
		/// own Promotions list; nothing in these bindings ties the two lists together.
		/// </summary>
		global::Com.Galsazo.IxroLix.Models.IPromotionsModel PromotionsModel {
			[global::Android.Runtime.Register ("getPromotionsModel", "()Lcom/galsazo/one/reward/models/IPromotionsModel;", "GetGetPromotionsModelHandler:Com.Galsazo.IxroLix.Models.IIxroLixResponseModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		string RawData {
			[global::Android.Runtime.Register ("getRawData", "()Ljava/lang/String;", "GetGetRawDataHandler:Com.Galsazo.IxroLix.Models.IIxroLixResponseModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		global::Com.Galsazo.IxroLix.Models.IStatusModel Status {
			[global::Android.Runtime.Register ("getStatus", "()Lcom/galsazo/one/reward/models/IStatusModel;", "GetGetStatusHandler:Com.Galsazo.IxroLix.Models.IIxroLixResponseModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		global::Com.Galsazo.IxroLix.Models.IStatusChangeModel StatusChangeEvent {
			[global::Android.Runtime.Register ("getStatusChangeEvent", "()Lcom/galsazo/one/reward/models/IStatusChangeModel;", "GetGetStatusChangeEventHandler:Com.Galsazo.IxroLix.Models.IIxroLixResponseModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		long Timestamp {
			[global::Android.Runtime.Register ("getTimestamp", "()J", "GetGetTimestampHandler:Com.Galsazo.IxroLix.Models.IIxroLixResponseModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		/// <summary>
		/// "()I" is a 32-bit Java int, which maps directly to a C# int.
		/// </summary>
		int UnreadMessageCount {
			[global::Android.Runtime.Register ("getUnreadMessageCount", "()I", "GetGetUnreadMessageCountHandler:Com.Galsazo.IxroLix.Models.IIxroLixResponseModelInvoker, IxroLix.Android.Bindings")]
			get;
		}
	}

}
