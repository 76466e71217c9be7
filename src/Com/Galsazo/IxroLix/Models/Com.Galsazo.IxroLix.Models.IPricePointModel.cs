/*
 * Binds a Java price-point object with three float getters and one float test, each routed by its
 * Register entry to a handler on IPricePointModelInvoker.
 */
using Android.Runtime;


namespace Com.Galsazo.IxroLix.Models
{
	[global::Android.Runtime.Register ("com/galsazo/one/reward/models/IPricePointModel", "", "Com.Galsazo.IxroLix.Models.IPricePointModelInvoker")]
	public unsafe interface IPricePointModel : global::Android.Runtime.IJavaObject {

		/// <summary>
		/// "()F" is a Java float, mapped to a C# float with no conversion.
		/// </summary>
		float BaseRate {
			[global::Android.Runtime.Register ("getBaseRate", "()F", "GetGetBaseRateHandler:Com.Galsazo.IxroLix.Models.IPricePointModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		float LowerBound {
			[global::Android.Runtime.Register ("getLowerBound", "()F", "GetGetLowerBoundHandler:Com.Galsazo.IxroLix.Models.IPricePointModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		float UpperBound {
			[global::Android.Runtime.Register ("getUpperBound", "()F", "GetGetUpperBoundHandler:Com.Galsazo.IxroLix.Models.IPricePointModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		/// <summary>
		/// "(F)Z" takes one float and returns a Java boolean; the test runs in the Java
		/// implementation, so this binding does not define how it relates to LowerBound and
		/// UpperBound.
		/// </summary>
		[global::Android.Runtime.Register ("isPriceInBound", "(F)Z", "GetIsPriceInBound_FHandler:Com.Galsazo.IxroLix.Models.IPricePointModelInvoker, IxroLix.Android.Bindings")]
		bool IsPriceInBound (float p0);
	}
}
