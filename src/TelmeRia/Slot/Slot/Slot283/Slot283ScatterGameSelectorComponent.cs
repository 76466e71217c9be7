/*
 * Creates the scatter game selector popup through the Slot273 base, then sets its multiplier
 * indicators to the current free-spin mode before returning it. The popup is fully built by the
 * base first, because the indicator nodes are searched for inside it.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI.Responses;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.ScatterGameSelector.Popup;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Scatter;
using TelmeRia.Slot.Slot.Slot273.ScatterGame;
using TelmeRia.Slot.Slot.Slot283.MultiplierIndicator;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Scene.V3;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot283
{
	internal class Slot283ScatterGameSelectorComponent : Slot273ScatterGameSelectorComponent
	{
		private readonly ISlotMultiplierIndicatorStateSwitcher _indicatorSwitcher;
		private readonly IResponseProvider<SpinResponse> _responseProvider;

		public Slot283ScatterGameSelectorComponent(SlotUiControlFactory factory, IStageHolder stageHolder, Slot273ScatterGameConfig config, ISlotMultiplierIndicatorStateSwitcher indicatorSwitcher, IResponseProvider<SpinResponse> responseProvider)
			: base(factory, stageHolder, config)
		{
			_indicatorSwitcher = indicatorSwitcher;
			_responseProvider = responseProvider;
		}

		protected override ScatterGameSelectorPopup CreateScatterPopup()
		{
			ScatterGameSelectorPopup result = base.CreateScatterPopup();
			// The mode id comes from the current response, so that response must already be set
			// when the popup is created.
			int stateId = _responseProvider.Current.freeSpinModeId;
			// All nodes with this id are collected, and the switcher then updates only the active
			// ones.
			List<AbstractNode> indicatorObjectList = result.FindAllById<AbstractNode>("MultipliersIndicator");
			_indicatorSwitcher.SwitchIndicatorState(indicatorObjectList, stateId);
			return result;
		}
	}
}
