/*
 * Declares the callbacks the SDK makes for a single ad, so a managed class can implement them and
 * be handed to the SDK. Each Register attribute pairs a method with its Java name, its JNI
 * signature, and the invoker handler that turns an incoming Java call into a call on the
 * implementation.
 */
using Android.Runtime;

namespace Com.Telrania.Sdk.Mediation
{
	/// <summary>
	/// Binding of the SDK's com.telrania.sdk.mediation.AdListener: told of one ad's events. Java implementations
	/// are wrapped by IAdListenerInvoker.
	/// </summary>
	[Register ("com/telrania/sdk/mediation/AdListener", "", "Com.Telrania.Sdk.Mediation.IAdListenerInvoker")]
	public interface IAdListener : IJavaObject
	{
		[Register ("onClicked", "()V", "GetOnClickedHandler:Com.Telrania.Sdk.Mediation.IAdListenerInvoker")]
		void OnClicked ();

		[Register ("onClosed", "()V", "GetOnClosedHandler:Com.Telrania.Sdk.Mediation.IAdListenerInvoker")]
		void OnClosed ();

		/// <summary>
		/// Load failures and show failures arrive as separate callbacks, each with its AdError.
		/// </summary>
		[Register ("onFailedToLoad", "(Lcom/telrania/sdk/mediation/AdError;)V", "GetOnFailedToLoad_Lcom_telrania_sdk_mediation_AdError_Handler:Com.Telrania.Sdk.Mediation.IAdListenerInvoker")]
		void OnFailedToLoad (AdError p0);

		[Register ("onFailedToShow", "(Lcom/telrania/sdk/mediation/AdError;)V", "GetOnFailedToShow_Lcom_telrania_sdk_mediation_AdError_Handler:Com.Telrania.Sdk.Mediation.IAdListenerInvoker")]
		void OnFailedToShow (AdError p0);

		[Register ("onImpression", "()V", "GetOnImpressionHandler:Com.Telrania.Sdk.Mediation.IAdListenerInvoker")]
		void OnImpression ();

		/// <summary>
		/// onLoaded is the one callback here that takes a String.
		/// </summary>
		[Register ("onLoaded", "(Ljava/lang/String;)V", "GetOnLoaded_Ljava_lang_String_Handler:Com.Telrania.Sdk.Mediation.IAdListenerInvoker")]
		void OnLoaded (string p0);

		[Register ("onNoLongerAvailable", "()V", "GetOnNoLongerAvailableHandler:Com.Telrania.Sdk.Mediation.IAdListenerInvoker")]
		void OnNoLongerAvailable ();

		[Register ("onOpened", "()V", "GetOnOpenedHandler:Com.Telrania.Sdk.Mediation.IAdListenerInvoker")]
		void OnOpened ();

		/// <summary>
		/// The Reward argument comes only with this callback.
		/// </summary>
		[Register ("onRewardedVideoCompleted", "(Lcom/telrania/sdk/mediation/Reward;)V", "GetOnRewardedVideoCompleted_Lcom_telrania_sdk_mediation_Reward_Handler:Com.Telrania.Sdk.Mediation.IAdListenerInvoker")]
		void OnRewardedVideoCompleted (Reward p0);
	}
}
