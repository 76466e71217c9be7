/*
 * Disposable animator that Init sets up with an amount; it raises ShowNext, which carries an int.
 */
using System;

namespace ZALVETIA.Common.UI.UserInterface.BenefitIcons
{
	public interface IExtraFeaturesBenefitAnimator: IDisposable
	{
		event Action<int> ShowNext;
		void Init(int amount);
	}
}
