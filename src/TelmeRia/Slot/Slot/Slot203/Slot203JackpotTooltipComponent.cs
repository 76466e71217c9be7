/*
 * Info tooltip whose button and tooltip ids come from constructor arguments; it shows on start
 * only when enabled and the current response's free-spin count is 0.
 */
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot203
{
    internal class Slot203JackpotTooltipComponent : InfoTooltipComponent
    {
        private readonly string _buttonName;
        private readonly string _tooltipName;
        private readonly bool _isShowOnStart;

        protected override string TooltipId { get { return _tooltipName; } }

        protected override string ButtonId { get { return _buttonName; } }

        protected override bool ShowOnStartCondition
        {
            get
            {
                return _isShowOnStart &&
                       CurrentResponse.FreeSpins.Count == 0;
            }
        }

        public Slot203JackpotTooltipComponent(
            string buttonName = "btn_jackpot", 
            string tooltipName = "tooltip", 
            bool isShowOnStart = false) 
            : base("btn_jackpot")
        {
            _buttonName = buttonName;
            _tooltipName = tooltipName;
            _isShowOnStart = isShowOnStart;
        }
    }
}
