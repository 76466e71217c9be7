/*
 * Disposable controller whose Init receives the extra-features parameters together with the
 * ExtraFeaturesBenefitUiControl it works on.
 */
using System;
using Autofac;
using ZALVETIA.Common.UI.UserInterface.BenefitIcons.Icons;

namespace ZALVETIA.Common.UI.UserInterface.BenefitIcons
{
	public interface IExtraFeaturesBenefitController : IDisposable
	{
		void Init(ExtraFeaturesBenefitParameters parameters, ExtraFeaturesBenefitUiControl uiControl);
	}
}
