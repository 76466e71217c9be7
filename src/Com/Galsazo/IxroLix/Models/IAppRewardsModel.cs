/*
 * Binds two long-valued getters of the Java interface
 * com/galsazo/one/reward/models/IAppRewardsModel. Each getter is linked to Java by the method name
 * and JNI signature in its Register attribute.
 */
using System;
using Android.Runtime;

namespace Com.Galsazo.IxroLix.Models {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.galsazo.one.reward.models']/interface[@name='IAppRewardsModel']"
	[Register ("com/galsazo/one/reward/models/IAppRewardsModel", "", "Com.Galsazo.IxroLix.Models.IAppRewardsModelInvoker")]
	public interface IAppRewardsModel : IJavaObject, IDisposable
	{

		/// <summary>
		/// The JNI signature "()J" is a primitive Java long, so the C# type has to stay long to
		/// match the registration.
		/// </summary>
		long LevelUpStatusPoints {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.galsazo.one.reward.models']/interface[@name='IAppRewardsModel']/method[@name='getLevelUpStatusPoints' and count(parameter)=0]"
			[Register ("getLevelUpStatusPoints", "()J", "GetGetLevelUpStatusPointsHandler:Com.Galsazo.IxroLix.Models.IAppRewardsModelInvoker, IxroLix.Android.Bindings")] get;
		}

		/// <summary>
		/// Java finds this getter by the Register name getStatusPointsPerLevelUp and its "()J"
		/// signature, not by the C# property name.
		/// </summary>
		long StatusPointsPerLevelUp {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.galsazo.one.reward.models']/interface[@name='IAppRewardsModel']/method[@name='getStatusPointsPerLevelUp' and count(parameter)=0]"
			[Register ("getStatusPointsPerLevelUp", "()J", "GetGetStatusPointsPerLevelUpHandler:Com.Galsazo.IxroLix.Models.IAppRewardsModelInvoker, IxroLix.Android.Bindings")] get;
		}

	}
}
