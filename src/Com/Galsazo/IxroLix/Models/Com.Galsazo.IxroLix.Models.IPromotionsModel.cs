/*
 * Binds a Java object that groups promotions, offering combined float multipliers, an int boost
 * factor, a boost flag and the list of IPromotionModel entries. Each member is routed by its
 * Register entry to IPromotionsModelInvoker. The combined values come from Java getters rather
 * than from any C# computation over the list.
 */
using System.Collections.Generic;

using Android.Runtime;


namespace Com.Galsazo.IxroLix.Models
{
	[global::Android.Runtime.Register ("com/galsazo/one/reward/models/IPromotionsModel", "", "Com.Galsazo.IxroLix.Models.IPromotionsModelInvoker")]
	public unsafe interface IPromotionsModel : global::Android.Runtime.IJavaObject {

		bool IsStatusBoostActive {
			[global::Android.Runtime.Register ("isStatusBoostActive", "()Z", "GetIsStatusBoostActiveHandler:Com.Galsazo.IxroLix.Models.IPromotionsModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		/// <summary>
		/// Both Multiply...Multiplier properties are Java floats declared "()F".
		/// </summary>
		float MultiplyRewardCreditsPromotionsMultiplier {
			[global::Android.Runtime.Register ("getMultiplyRewardCreditsPromotionsMultiplier", "()F", "GetGetMultiplyRewardCreditsPromotionsMultiplierHandler:Com.Galsazo.IxroLix.Models.IPromotionsModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		float MultiplyStatusPointsPromotionsMultiplier {
			[global::Android.Runtime.Register ("getMultiplyStatusPointsPromotionsMultiplier", "()F", "GetGetMultiplyStatusPointsPromotionsMultiplierHandler:Com.Galsazo.IxroLix.Models.IPromotionsModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		/// <summary>
		/// This uses the same java.util.List signature as IIxroLixResponseModel.Promotions but is
		/// bound to the handler on IPromotionsModelInvoker, so the two are separate bindings.
		/// </summary>
		global::System.Collections.Generic.IList<global::Com.Galsazo.IxroLix.Models.IPromotionModel> Promotions {
			[global::Android.Runtime.Register ("getPromotions", "()Ljava/util/List;", "GetGetPromotionsHandler:Com.Galsazo.IxroLix.Models.IPromotionsModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		int StatusBoostPromotionsFactor {
			[global::Android.Runtime.Register ("getStatusBoostPromotionsFactor", "()I", "GetGetStatusBoostPromotionsFactorHandler:Com.Galsazo.IxroLix.Models.IPromotionsModelInvoker, IxroLix.Android.Bindings")]
			get;
		}
	}

}
