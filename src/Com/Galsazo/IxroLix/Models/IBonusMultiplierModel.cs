/*
 * Binds the Java interface IBonusMultiplierModel: a float getter, a list of IPricePointModel
 * rates, and two lookups keyed by a float price. One lookup returns a boxed Java Float and the
 * other returns a primitive int. Each member reaches Java through the name and JNI signature in
 * its Register attribute, with handlers on IBonusMultiplierModelInvoker.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Galsazo.IxroLix.Models {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.galsazo.one.reward.models']/interface[@name='IBonusMultiplierModel']"
	[Register ("com/galsazo/one/reward/models/IBonusMultiplierModel", "", "Com.Galsazo.IxroLix.Models.IBonusMultiplierModelInvoker")]
	public interface IBonusMultiplierModel : IJavaObject, IDisposable
	{

		/// <summary>
		/// "()F" returns a primitive float, so this getter never yields null. GetBaseRateForPrice
		/// is different: its "(F)Ljava/lang/Float;" result is a Java.Lang.Float reference and may
		/// be null.
		/// </summary>
		float BonusMultiplier {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.galsazo.one.reward.models']/interface[@name='IBonusMultiplierModel']/method[@name='getBonusMultiplier' and count(parameter)=0]"
			[Register ("getBonusMultiplier", "()F", "GetGetBonusMultiplierHandler:Com.Galsazo.IxroLix.Models.IBonusMultiplierModelInvoker, IxroLix.Android.Bindings")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galsazo.one.reward.models']/interface[@name='IBonusMultiplierModel']/method[@name='getBaseRateForPrice' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("getBaseRateForPrice", "(F)Ljava/lang/Float;", "GetGetBaseRateForPrice_FHandler:Com.Galsazo.IxroLix.Models.IBonusMultiplierModelInvoker, IxroLix.Android.Bindings")]
		Java.Lang.Float GetBaseRateForPrice (float p0);

		/// <summary>
		/// In Java the getter returns java.util.ArrayList, but C# exposes it as
		/// IList&lt;IPricePointModel&gt;. The element type comes from the binding, because the
		/// erased JNI signature carries no generic argument.
		/// </summary>
		IList<IPricePointModel> Rates {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.galsazo.one.reward.models']/interface[@name='IBonusMultiplierModel']/method[@name='getRates' and count(parameter)=0]"
			[Register ("getRates", "()Ljava/util/ArrayList;", "GetGetRatesHandler:Com.Galsazo.IxroLix.Models.IBonusMultiplierModelInvoker, IxroLix.Android.Bindings")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galsazo.one.reward.models']/interface[@name='IBonusMultiplierModel']/method[@name='getValueForPrice' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("getValueForPrice", "(F)I", "GetGetValueForPrice_FHandler:Com.Galsazo.IxroLix.Models.IBonusMultiplierModelInvoker, IxroLix.Android.Bindings")]
		int GetValueForPrice (float p0);

	}
}
