/*
 * Declares the callbacks the SDK makes for all ads through one listener. Each mirrors a callback
 * of IAdListener but takes a leading String, and all but onRewardedVideoCompleted also take an
 * AdType; the failure callbacks add their AdError after these. Each Register attribute gives the
 * Java method, its JNI signature, and the IAdsListenerInvoker handler that dispatches a Java call
 * to the managed implementation.
 */
using Android.Runtime;

namespace Com.Telrania.Sdk.Mediation
{
	/// <summary>
	/// Binding of the SDK's com.telrania.sdk.mediation.AdsListener: told of every ad placement's events. Java
	/// implementations are wrapped by IAdsListenerInvoker; JniAdsListener is the SDK's own implementation.
	/// </summary>
	[Register ("com/telrania/sdk/mediation/AdsListener", "", "Com.Telrania.Sdk.Mediation.IAdsListenerInvoker")]
	public interface IAdsListener : IJavaObject
	{
		[Register ("onClicked", "(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;)V", "GetOnClicked_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Handler:Com.Telrania.Sdk.Mediation.IAdsListenerInvoker")]
		void OnClicked (string p0, AdType p1);

		[Register ("onClosed", "(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;)V", "GetOnClosed_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Handler:Com.Telrania.Sdk.Mediation.IAdsListenerInvoker")]
		void OnClosed (string p0, AdType p1);

		/// <summary>
		/// The three arguments arrive in the order String, AdType, AdError, as the signature lists
		/// them.
		/// </summary>
		[Register ("onFailedToLoad", "(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;Lcom/telrania/sdk/mediation/AdError;)V", "GetOnFailedToLoad_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_Handler:Com.Telrania.Sdk.Mediation.IAdsListenerInvoker")]
		void OnFailedToLoad (string p0, AdType p1, AdError p2);

		[Register ("onFailedToShow", "(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;Lcom/telrania/sdk/mediation/AdError;)V", "GetOnFailedToShow_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdError_Handler:Com.Telrania.Sdk.Mediation.IAdsListenerInvoker")]
		void OnFailedToShow (string p0, AdType p1, AdError p2);

		[Register ("onImpression", "(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;)V", "GetOnImpression_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Handler:Com.Telrania.Sdk.Mediation.IAdsListenerInvoker")]
		void OnImpression (string p0, AdType p1);

		/// <summary>
		/// onLoaded takes a second String after the AdType, where IAdListener's onLoaded takes its
		/// only one.
		/// </summary>
		[Register ("onLoaded", "(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;Ljava/lang/String;)V", "GetOnLoaded_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Ljava_lang_String_Handler:Com.Telrania.Sdk.Mediation.IAdsListenerInvoker")]
		void OnLoaded (string p0, AdType p1, string p2);

		[Register ("onOpened", "(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;)V", "GetOnOpened_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Handler:Com.Telrania.Sdk.Mediation.IAdsListenerInvoker")]
		void OnOpened (string p0, AdType p1);

		/// <summary>
		/// Here the Reward follows the String directly, with no AdType between them.
		/// </summary>
		[Register ("onRewardedVideoCompleted", "(Ljava/lang/String;Lcom/telrania/sdk/mediation/Reward;)V", "GetOnRewardedVideoCompleted_Ljava_lang_String_Lcom_telrania_sdk_mediation_Reward_Handler:Com.Telrania.Sdk.Mediation.IAdsListenerInvoker")]
		void OnRewardedVideoCompleted (string p0, Reward p1);

		/// <summary>
		/// onStateChanged, with its AdState, has no counterpart in IAdListener, while IAdListener's
		/// onNoLongerAvailable has none here.
		/// </summary>
		[Register ("onStateChanged", "(Ljava/lang/String;Lcom/telrania/sdk/mediation/AdType;Lcom/telrania/sdk/mediation/AdState;)V", "GetOnStateChanged_Ljava_lang_String_Lcom_telrania_sdk_mediation_AdType_Lcom_telrania_sdk_mediation_AdState_Handler:Com.Telrania.Sdk.Mediation.IAdsListenerInvoker")]
		void OnStateChanged (string p0, AdType p1, AdState p2);
	}
}
