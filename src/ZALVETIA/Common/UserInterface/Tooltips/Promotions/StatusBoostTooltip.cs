/*
 * Shows a status boost tooltip whose text node displays the points multiplier from each
 * StatusBoostTooltipEvent. Initialize finds that node, so it must run before the first such event
 * reaches Update. Other message types only go on to the base Update.
 */
using ZALVETIA.Common.Model.Tooltip;
using ZALVETIA.Common.Model.Promotions;
using ZALVETIA.Common.UserInterface.Tooltips.Abstract;
using Monosyne.Scene.V3;
using Slots.Common;

namespace ZALVETIA.Common.UserInterface.Tooltips.Promotions
{
    internal class StatusBoostTooltip : AbstractPromotionTooltip
    {
        private BitmapTextNode _statusPointTxt;
        private string _statusPointFormat;

        public StatusBoostTooltip(IEventAggregator eventAggregator, ControlNode controlNode, ContainerNode parentScene,
            string statesContainer = null)
            : base(PromotionTooltipType.StatusBoost, eventAggregator, controlNode, parentScene, statesContainer)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            _statusPointTxt = ControlNode.BfSearch<BitmapTextNode>("status_points_txt");
        }

        public override void Update<TMessageType>(TMessageType message)
        {
            // The node's text at the first event is kept as the format pattern, so it must hold a {0}
            // placeholder when that event arrives.
            if (message is StatusBoostTooltipEvent promotionEvent)
            {
                if (_statusPointFormat == null)
                {
                    // Captured once because the next line overwrites the text: with a pattern of
                    // x{0} and a multiplier of 3 the node shows x3, and a later multiplier of 5
                    // still formats from x{0} to give x5.
                    _statusPointFormat = _statusPointTxt.TextRenderer.Text;
                }

                _statusPointTxt.TextRenderer.Text =
                    string.Format(_statusPointFormat, promotionEvent.PointsMultiplier);
            }

            base.Update(message);
        }
    }
}
