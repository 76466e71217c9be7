/*
 * Extends the info tooltip on "tooltip_btn" so that the free-spin counter inside the tooltip scene
 * is refreshed from the current response every time the tooltip opens.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.InfoTooltip;

namespace TelmeRia.Slot.Slot.Slot260
{
    internal class Slot260InfoTooltipComponent : InfoTooltipComponent
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot260InfoTooltipComponent(IResponseProvider<SpinResponse> responseProvider)
            : base("tooltip_btn")
        {
            _responseProvider = responseProvider;
        }

        public override void Unsubscribe()
        {
            // The handler is detached before base.Unsubscribe runs, mirroring the attach in
            // Initialize, so it is only live between those two calls.
            _tooltip.OnTooltipShowed -= UpdateFsCounter;
            
            base.Unsubscribe();
        }

        public override void Initialize()
        {
            base.Initialize();
            
            // The handler is attached after base.Initialize, in the same order as the detach in
            // Unsubscribe.
            _tooltip.OnTooltipShowed += UpdateFsCounter;
        }

        private void UpdateFsCounter()
        {
            Slot260Helper.UpdateFsCounter(_tooltipScene, _responseProvider.Current);
        }
    }
}
