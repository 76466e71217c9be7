/*
 * Creates one watermark UI control and returns that same node for every watermark item.
 * InitializeAsync must run before GetWatermarkState, and Dispose releases the control.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using TelmeRia.Shared.Slot.Watermarks;
using TelmeRia.Slot.Slot.Slot270;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot275.Watermark
{
	public class Slot275WatermarkStateProvider : IWatermarkStateProvider<Slot270WaterItem>, IWatermarkInitializer, IDisposable
	{
		private readonly SlotUiControlFactory _controlFactory;

		private Slot275WatermarkUiControl _watermarkUi;

		public Slot275WatermarkStateProvider(SlotUiControlFactory controlFactory)
		{
			_controlFactory = controlFactory;
		}

		public AbstractNode GetWatermarkState(Slot270WaterItem info)
		{
			// Returns null until InitializeAsync has completed. Because info is not used, all
			// items share one node.
			return _watermarkUi;
		}

		public async Task InitializeAsync(CancellationToken token)
		{
			// The control comes from the factory already initialized, and cancelling the token
			// stops creation.
			_watermarkUi = await _controlFactory.CreateAndInitializeAsync<Slot275WatermarkUiControl>(token);
		}

		public void Dispose()
		{
			// The null-conditional call makes Dispose do nothing if initialization never finished.
			_watermarkUi?.Dispose();
		}
	}
}
