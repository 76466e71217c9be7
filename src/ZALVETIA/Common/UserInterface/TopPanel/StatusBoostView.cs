/*
 * Displays a status boost promotion on a button: Update writes the points multiplier into a text
 * node under the button and passes the state's string to the base view's Update, and the tooltip
 * event carries the same multiplier.
 */
using ZALVETIA.Common.Model.Promotions;
using ZALVETIA.Common.Model.Promotions.Types;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using ZALVETIA.Common.Model.Tooltip;

namespace ZALVETIA.Common.UserInterface.TopPanel
{
    class StatusBoostView : PromotionButtonView
    {
        private int _points;
        private readonly BitmapTextNode _pointMultiplierTxt;

        public StatusBoostView(ButtonNode button, IEventAggregator eventAggregator, string statesContainer)
            : base(button, eventAggregator, PromotionTooltipType.StatusBoost, statesContainer)
        {
            _pointMultiplierTxt = button.BfSearch<BitmapTextNode>("status_points_txt");
        }
        
        public void Update(StatusBoostInfo statusBoostInfo)
        {
            // The multiplier is kept so a tooltip built later shows the value last displayed; it
            // is zero until Update runs.
            _points = statusBoostInfo.PointsMultiplier;
            _pointMultiplierTxt.TextRenderer.Text = _points.ToString();
            Update(statusBoostInfo.State.String());
        }

        protected override PromotionTooltipEvent GetPromotionTooltipEvent()
        {
            return new StatusBoostTooltipEvent(TooltipType, CurrentState,  _points);
        }        
    }
}
