/*
 * Provides the UI node that draws a watermark. A single sticky watermark control is created by
 * InitializeAsync and updated with the current active or inactive state and the item's value on
 * every request. InitializeAsync must finish before GetWatermarkState is called. Dispose releases
 * the control.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Watermarks;
using TelmeRia.Slot.Slot.Slot270.StickyWatermarks;
using Monosyne.Scene.V3;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot270.Watermark
{
    public class Slot270WatermarkStateProvider : IWatermarkStateProvider<Slot270WaterItem>, IWatermarkInitializer, IDisposable
    {
        private readonly SlotUiControlFactory _controlFactory;
        private Slot270StickyWatermarkUiControl _watermarkUi;
        /// <summary>
        /// Stays active until SetWatermarkState is called.
        /// </summary>
        private string _state = "active";
        
        public Slot270WatermarkStateProvider(SlotUiControlFactory controlFactory)
        {
            _controlFactory = controlFactory;
        }
        
        public AbstractNode GetWatermarkState(Slot270WaterItem info)
        {
            // The same control instance is returned on every call, updated with the latest state
            // and value.
            var watermark = _watermarkUi;
            watermark.SetState(_state);
            watermark.SetValue(info.Value);
            return watermark;
        }

        public void SetWatermarkState(bool isActive)
        {
            _state = isActive ? "active" : "inactive";
        }

        public async Task InitializeAsync(CancellationToken token)
        {
            _watermarkUi = await _controlFactory.CreateAndInitializeAsync<Slot270StickyWatermarkUiControl>(token);
        }

        public void Dispose()
        {
            _watermarkUi?.Dispose();
        }
    }
}
