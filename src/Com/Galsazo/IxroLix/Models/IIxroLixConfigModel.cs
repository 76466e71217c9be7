/*
 * Binds the Java interface IIxroLixConfigModel as read-only C# properties: five int values, a list
 * of IStatusBracketModel and four strings. Every property has only a getter. Each getter is tied
 * by its Register attribute to a Java getter name and JNI signature, with a handler on
 * IIxroLixConfigModelInvoker. Nothing in this interface lets C# change these values.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Galsazo.IxroLix.Models {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.galsazo.one.reward.models']/interface[@name='IIxroLixConfigModel']"
	[Register ("com/galsazo/one/reward/models/IIxroLixConfigModel", "", "Com.Galsazo.IxroLix.Models.IIxroLixConfigModelInvoker")]
	public interface IIxroLixConfigModel : IJavaObject, IDisposable
	{

		/// <summary>
		/// A Java String return, so the value may be null. Code that builds a URL from it has to
		/// handle that case.
		/// </summary>
		string CdnWebsiteUrl {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.galsazo.one.reward.models']/interface[@name='IIxroLixConfigModel']/method[@name='getCdnWebsiteUrl' and count(parameter)=0]"
			[Register ("getCdnWebsiteUrl", "()Ljava/lang/String;", "GetGetCdnWebsiteUrlHandler:Com.Galsazo.IxroLix.Models.IIxroLixConfigModelInvoker, IxroLix.Android.Bindings")] get;
		}

		/// <summary>
		/// "()I" is a primitive int. IAppRewardsModel exposes LevelUpStatusPoints as a long, so
		/// comparing the two widens this value.
		/// </summary>
		int NewUserStatusPoints {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.galsazo.one.reward.models']/interface[@name='IIxroLixConfigModel']/method[@name='getNewUserStatusPoints' and count(parameter)=0]"
			[Register ("getNewUserStatusPoints", "()I", "GetGetNewUserStatusPointsHandler:Com.Galsazo.IxroLix.Models.IIxroLixConfigModelInvoker, IxroLix.Android.Bindings")] get;
		}

		/// <summary>
		/// This is a primitive int with no range check in the binding. Zero or negative values pass
		/// through exactly as Java returns them.
		/// </summary>
		int RetryBackoff {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.galsazo.one.reward.models']/interface[@name='IIxroLixConfigModel']/method[@name='getRetryBackoff' and count(parameter)=0]"
			[Register ("getRetryBackoff", "()I", "GetGetRetryBackoffHandler:Com.Galsazo.IxroLix.Models.IIxroLixConfigModelInvoker, IxroLix.Android.Bindings")] get;
		}

		/// <summary>
		/// This int has the same type as the results of
		/// IExchangeRateModel.GetRewardCreditsForAmount, so comparing them needs no conversion.
		/// </summary>
		int RewardCreditsCap {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.galsazo.one.reward.models']/interface[@name='IIxroLixConfigModel']/method[@name='getRewardCreditsCap' and count(parameter)=0]"
			[Register ("getRewardCreditsCap", "()I", "GetGetRewardCreditsCapHandler:Com.Galsazo.IxroLix.Models.IIxroLixConfigModelInvoker, IxroLix.Android.Bindings")] get;
		}

		/// <summary>
		/// This is a primitive int, and the getter applies no bound to it.
		/// </summary>
		int StatusChangeRetryCount {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.galsazo.one.reward.models']/interface[@name='IIxroLixConfigModel']/method[@name='getStatusChangeRetryCount' and count(parameter)=0]"
			[Register ("getStatusChangeRetryCount", "()I", "GetGetStatusChangeRetryCountHandler:Com.Galsazo.IxroLix.Models.IIxroLixConfigModelInvoker, IxroLix.Android.Bindings")] get;
		}

		/// <summary>
		/// Here Java declares java.util.List ("()Ljava/util/List;"), while
		/// IBonusMultiplierModel.Rates uses ArrayList. Both appear in C# as IList, so the
		/// difference matters only to the registered signature.
		/// </summary>
		IList<IStatusBracketModel> Statuses {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.galsazo.one.reward.models']/interface[@name='IIxroLixConfigModel']/method[@name='getStatuses' and count(parameter)=0]"
			[Register ("getStatuses", "()Ljava/util/List;", "GetGetStatusesHandler:Com.Galsazo.IxroLix.Models.IIxroLixConfigModelInvoker, IxroLix.Android.Bindings")] get;
		}

		/// <summary>
		/// TrApiKey, TrUrl and TrVersion have the same "()Ljava/lang/String;" signature, so only
		/// the Register name tells them apart. A mistyped name would bind to another getter or to
		/// none.
		/// </summary>
		string TrApiKey {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.galsazo.one.reward.models']/interface[@name='IIxroLixConfigModel']/method[@name='getTrApiKey' and count(parameter)=0]"
			[Register ("getTrApiKey", "()Ljava/lang/String;", "GetGetTrApiKeyHandler:Com.Galsazo.IxroLix.Models.IIxroLixConfigModelInvoker, IxroLix.Android.Bindings")] get;
		}

		string TrUrl {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.galsazo.one.reward.models']/interface[@name='IIxroLixConfigModel']/method[@name='getTrUrl' and count(parameter)=0]"
			[Register ("getTrUrl", "()Ljava/lang/String;", "GetGetTrUrlHandler:Com.Galsazo.IxroLix.Models.IIxroLixConfigModelInvoker, IxroLix.Android.Bindings")] get;
		}

		string TrVersion {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.galsazo.one.reward.models']/interface[@name='IIxroLixConfigModel']/method[@name='getTrVersion' and count(parameter)=0]"
			[Register ("getTrVersion", "()Ljava/lang/String;", "GetGetTrVersionHandler:Com.Galsazo.IxroLix.Models.IIxroLixConfigModelInvoker, IxroLix.Android.Bindings")] get;
		}

	}
}
