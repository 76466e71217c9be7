/*
 * Bonus start component whose start-game response comes from the Slot163 request helper's async
 * call. The clear-screen flag is passed to the base class unchanged.
 */
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon.Slot163;

namespace TelmeRia.Slot.Slot.Slot163
{
	internal class Slot163StartBonusComponent : ProgressiveStateMachineStartBonusComponent
	{
		private readonly Slot163RequestHelperComponent _requestHelper;

		public Slot163StartBonusComponent(Slot163RequestHelperComponent requestHelper, bool isClearScreen)
			: base(isClearScreen)
		{
			_requestHelper = requestHelper;
		}

		protected override Task<StartGameResponse> GetStartGameResponse()
		{
			return _requestHelper.GetStartGameResponseAsync();
		}
	}
}
