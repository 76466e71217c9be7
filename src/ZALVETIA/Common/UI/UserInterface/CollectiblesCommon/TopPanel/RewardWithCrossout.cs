using System;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.TopPanel
{
    /// <summary>
    /// A reward row of a top panel. Without a multiplier it shows the plain reward; with a
    /// multiplier above 1 it shows the multiplied reward next to the plain one crossed out.
    /// </summary>
    public class RewardWithCrossout
    {
        /// <summary>
        /// The cross line is this much longer than the text it crosses.
        /// </summary>
        private const float CrossLineOffset = 10f;

        private readonly BitmapTextNode _rewardText;
        private readonly BitmapTextNode _multipliedRewardText;
        private readonly NinePatchNode _crossLine;
        private readonly Action _defaultState;
        private readonly Action _multiplierState;

        public RewardWithCrossout(BitmapTextNode rewardText, BitmapTextNode multipliedRewardText,
            NinePatchNode crossLine, Action defaultState, Action multiplierState)
        {
            _rewardText = rewardText;
            _multipliedRewardText = multipliedRewardText;
            _crossLine = crossLine;
            _defaultState = defaultState;
            _multiplierState = multiplierState;
        }

        /// <summary>
        /// A multiplier of 1 or less (0 before one is known) shows the plain reward. The multiplied
        /// reward drops its fraction, e.g. 1,000 at x1.5 shows 1,500 and 999 at x1.5 shows 1,498.
        /// </summary>
        public void SetReward(long reward, double multiplier)
        {
            _rewardText.TextRenderer.Text = reward.ToCommaSeparatedString();

            if (multiplier <= 1)
            {
                _defaultState();
                return;
            }

            _multipliedRewardText.TextRenderer.Text = ((long)(reward * multiplier)).ToCommaSeparatedString();
            // The text is set first, since the line length is measured from its rendered bounds.
            float line = _rewardText.TextLineRenderer.TextBounds.Width + CrossLineOffset;
            _crossLine.NinePatchRenderer.Size = new Size((int)line, _crossLine.NinePatchRenderer.Size.Height);
            _crossLine.TransformModel.Origin = new Vector2D(line / 2f, 0f);
            _multiplierState();
        }
    }
}
