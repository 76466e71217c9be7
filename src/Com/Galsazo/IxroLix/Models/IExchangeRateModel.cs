/*
 * Binds the Java interface IExchangeRateModel: a currency string, a long expiration, two separate
 * boolean checks, two IBonusMultiplierModel getters and int results computed from a float amount.
 * GetRewardCreditsForAmount is overloaded. Its Java overloads share one name and are told apart
 * only by their JNI signatures, "(F)I" and "(FLcom/galsazo/one/reward/models/BoolWrapper;)I". Both
 * signatures must stay exact, or the wrong overload or no method is found at runtime.
 */
using System;
using Android.Runtime;

namespace Com.Galsazo.IxroLix.Models {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.galsazo.one.reward.models']/interface[@name='IExchangeRateModel']"
	[Register ("com/galsazo/one/reward/models/IExchangeRateModel", "", "Com.Galsazo.IxroLix.Models.IExchangeRateModelInvoker")]
	public interface IExchangeRateModel : IJavaObject, IDisposable
	{

		/// <summary>
		/// A Java String return ("()Ljava/lang/String;") is a reference, so the C# string may be
		/// null.
		/// </summary>
		string Currency {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.galsazo.one.reward.models']/interface[@name='IExchangeRateModel']/method[@name='getCurrency' and count(parameter)=0]"
			[Register ("getCurrency", "()Ljava/lang/String;", "GetGetCurrencyHandler:Com.Galsazo.IxroLix.Models.IExchangeRateModelInvoker, IxroLix.Android.Bindings")] get;
		}

		/// <summary>
		/// This is a primitive long ("()J"), so there is no null case. What the number counts is
		/// decided by the Java implementation, not by this binding.
		/// </summary>
		long Expiration {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.galsazo.one.reward.models']/interface[@name='IExchangeRateModel']/method[@name='getExpiration' and count(parameter)=0]"
			[Register ("getExpiration", "()J", "GetGetExpirationHandler:Com.Galsazo.IxroLix.Models.IExchangeRateModelInvoker, IxroLix.Android.Bindings")] get;
		}

		/// <summary>
		/// This property and IsExpired bind two distinct Java methods, isExchangeRateExpired and
		/// isExpired, both with the "()Z" signature. The binding does not relate them, so neither
		/// can replace the other without checking the Java code.
		/// </summary>
		bool IsExchangeRateExpired {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.galsazo.one.reward.models']/interface[@name='IExchangeRateModel']/method[@name='isExchangeRateExpired' and count(parameter)=0]"
			[Register ("isExchangeRateExpired", "()Z", "GetIsExchangeRateExpiredHandler:Com.Galsazo.IxroLix.Models.IExchangeRateModelInvoker, IxroLix.Android.Bindings")] get;
		}

		bool IsExpired {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.galsazo.one.reward.models']/interface[@name='IExchangeRateModel']/method[@name='isExpired' and count(parameter)=0]"
			[Register ("isExpired", "()Z", "GetIsExpiredHandler:Com.Galsazo.IxroLix.Models.IExchangeRateModelInvoker, IxroLix.Android.Bindings")] get;
		}

		/// <summary>
		/// This getter returns another bound interface, so its JNI signature names the Java
		/// interface type in full. RewardCredits and StatusPoints share that return type but are
		/// separate Java getters.
		/// </summary>
		IBonusMultiplierModel RewardCredits {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.galsazo.one.reward.models']/interface[@name='IExchangeRateModel']/method[@name='getRewardCredits' and count(parameter)=0]"
			[Register ("getRewardCredits", "()Lcom/galsazo/one/reward/models/IBonusMultiplierModel;", "GetGetRewardCreditsHandler:Com.Galsazo.IxroLix.Models.IExchangeRateModelInvoker, IxroLix.Android.Bindings")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galsazo.one.reward.models']/interface[@name='IExchangeRateModel']/method[@name='getRewardCreditsForAmount' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("getRewardCreditsForAmount", "(F)I", "GetGetRewardCreditsForAmount_FHandler:Com.Galsazo.IxroLix.Models.IExchangeRateModelInvoker, IxroLix.Android.Bindings")]
		int GetRewardCreditsForAmount (float p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galsazo.one.reward.models']/interface[@name='IExchangeRateModel']/method[@name='getRewardCreditsForAmount' and count(parameter)=2 and parameter[1][@type='float'] and parameter[2][@type='com.galsazo.one.reward.models.BoolWrapper']]"
		[Register ("getRewardCreditsForAmount", "(FLcom/galsazo/one/reward/models/BoolWrapper;)I", "GetGetRewardCreditsForAmount_FLcom_galsazo_ixrolix_models_BoolWrapper_Handler:Com.Galsazo.IxroLix.Models.IExchangeRateModelInvoker, IxroLix.Android.Bindings")]
		int GetRewardCreditsForAmount (float p0, BoolWrapper p1);

		/// <summary>
		/// This is the second IBonusMultiplierModel getter. GetStatusPointsForAmount takes a float
		/// amount and returns an int through its own registered method.
		/// </summary>
		IBonusMultiplierModel StatusPoints {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.galsazo.one.reward.models']/interface[@name='IExchangeRateModel']/method[@name='getStatusPoints' and count(parameter)=0]"
			[Register ("getStatusPoints", "()Lcom/galsazo/one/reward/models/IBonusMultiplierModel;", "GetGetStatusPointsHandler:Com.Galsazo.IxroLix.Models.IExchangeRateModelInvoker, IxroLix.Android.Bindings")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galsazo.one.reward.models']/interface[@name='IExchangeRateModel']/method[@name='getStatusPointsForAmount' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("getStatusPointsForAmount", "(F)I", "GetGetStatusPointsForAmount_FHandler:Com.Galsazo.IxroLix.Models.IExchangeRateModelInvoker, IxroLix.Android.Bindings")]
		int GetStatusPointsForAmount (float p0);

	}
}
