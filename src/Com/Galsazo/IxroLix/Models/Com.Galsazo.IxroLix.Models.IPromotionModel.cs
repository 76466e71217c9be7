/*
 * Binds a Java promotion record made of string identity and text fields, long start, end and
 * remaining times, an active flag, and float and int factors. Each member is a getter routed
 * through IPromotionModelInvoker by its Register entry. Instances reach C# in the Promotions lists
 * of IIxroLixResponseModel and IPromotionsModel.
 */
using System;

using Android.Runtime;


namespace Com.Galsazo.IxroLix.Models
{
	[global::Android.Runtime.Register ("com/galsazo/one/reward/models/IPromotionModel", "", "Com.Galsazo.IxroLix.Models.IPromotionModelInvoker")]
	public unsafe interface IPromotionModel : global::Android.Runtime.IJavaObject {

		string Description {
			[global::Android.Runtime.Register ("getDescription", "()Ljava/lang/String;", "GetGetDescriptionHandler:Com.Galsazo.IxroLix.Models.IPromotionModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		/// <summary>
		/// StartTime, EndTime and TimeTillFinish are all Java longs ("()J"); this binding does no
		/// arithmetic on them, so any link between the three values lives in the Java
		/// implementation.
		/// </summary>
		long EndTime {
			[global::Android.Runtime.Register ("getEndTime", "()J", "GetGetEndTimeHandler:Com.Galsazo.IxroLix.Models.IPromotionModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		string Id {
			[global::Android.Runtime.Register ("getId", "()Ljava/lang/String;", "GetGetIdHandler:Com.Galsazo.IxroLix.Models.IPromotionModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		/// <summary>
		/// The Java getter isActive ("()Z") is exposed as IsActive.
		/// </summary>
		bool IsActive {
			[global::Android.Runtime.Register ("isActive", "()Z", "GetIsActiveHandler:Com.Galsazo.IxroLix.Models.IPromotionModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		string Name {
			[global::Android.Runtime.Register ("getName", "()Ljava/lang/String;", "GetGetNameHandler:Com.Galsazo.IxroLix.Models.IPromotionModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		/// <summary>
		/// RewardCreditsMultiplier and StatusPointsMultiplier are Java floats ("()F"), whereas
		/// StatusBoostFactor is a Java int ("()I"), so the boost is a whole number and the
		/// multipliers are not.
		/// </summary>
		float RewardCreditsMultiplier {
			[global::Android.Runtime.Register ("getRewardCreditsMultiplier", "()F", "GetGetRewardCreditsMultiplierHandler:Com.Galsazo.IxroLix.Models.IPromotionModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		long StartTime {
			[global::Android.Runtime.Register ("getStartTime", "()J", "GetGetStartTimeHandler:Com.Galsazo.IxroLix.Models.IPromotionModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		int StatusBoostFactor {
			[global::Android.Runtime.Register ("getStatusBoostFactor", "()I", "GetGetStatusBoostFactorHandler:Com.Galsazo.IxroLix.Models.IPromotionModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		float StatusPointsMultiplier {
			[global::Android.Runtime.Register ("getStatusPointsMultiplier", "()F", "GetGetStatusPointsMultiplierHandler:Com.Galsazo.IxroLix.Models.IPromotionModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		long TimeTillFinish {
			[global::Android.Runtime.Register ("getTimeTillFinish", "()J", "GetGetTimeTillFinishHandler:Com.Galsazo.IxroLix.Models.IPromotionModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		/// <summary>
		/// Type is a plain Java string rather than an enum, so callers compare its values as text.
		/// </summary>
		string Type {
			[global::Android.Runtime.Register ("getType", "()Ljava/lang/String;", "GetGetTypeHandler:Com.Galsazo.IxroLix.Models.IPromotionModelInvoker, IxroLix.Android.Bindings")]
			get;
		}
	}
}
