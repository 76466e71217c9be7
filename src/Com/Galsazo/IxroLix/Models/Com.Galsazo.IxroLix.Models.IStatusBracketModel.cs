/*
 * Binds a Java status bracket with a long MinPoints, an int StatusId and a string label, each
 * routed by its Register entry to IStatusBracketModelInvoker.
 */
using System;

using Android.Runtime;


namespace Com.Galsazo.IxroLix.Models
{
	[global::Android.Runtime.Register ("com/galsazo/one/reward/models/IStatusBracketModel", "", "Com.Galsazo.IxroLix.Models.IStatusBracketModelInvoker")]
	public unsafe interface IStatusBracketModel : global::Android.Runtime.IJavaObject {

		/// <summary>
		/// MinPoints is a Java long ("()J"), the same width as IStatusModel.StatusPoints, so the
		/// two can be compared without narrowing.
		/// </summary>
		long MinPoints {
			[global::Android.Runtime.Register ("getMinPoints", "()J", "GetGetMinPointsHandler:Com.Galsazo.IxroLix.Models.IStatusBracketModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		int StatusId {
			[global::Android.Runtime.Register ("getStatusId", "()I", "GetGetStatusIdHandler:Com.Galsazo.IxroLix.Models.IStatusBracketModelInvoker, IxroLix.Android.Bindings")]
			get;
		}

		string StatusLabel {
			[global::Android.Runtime.Register ("getStatusLabel", "()Ljava/lang/String;", "GetGetStatusLabelHandler:Com.Galsazo.IxroLix.Models.IStatusBracketModelInvoker, IxroLix.Android.Bindings")]
			get;
		}
	}

}
