/*
 * Animates a strikethrough under a bitmap text line: a nine-patch line is placed horizontally and
 * then widened from zero over the given duration.
 */
using System.Threading.Tasks;
using ZALVETIA.Common.Model.Utils;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.GroupPages;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using Monosyne.Ext.Utils;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.Helpers
{
    public static class TextCrossoutHelper
    {
        private const int _startProgress = 0;

        public static async Task DrawCrossoutLine(BitmapTextNode text, NinePatchNode crossout,
            float animationDuration = 500f,  int crossoutLineOffset = 10)
        {
            IFramePulse framePulse = crossout.Game.FramePulse;

            int crossoutLength = (int)text.TextLineRenderer.TextBounds.Width;
            // The line is offset by the unused width, halved with integer division; for example,
            // area width 300, text bounds width 200 and offset 10 give x = (300 - 200 - 10) / 2 =
            // 45.
            crossout.TransformModel.Position = new Vector2D(((int) text.TextRenderer.Size.Width - crossoutLength - crossoutLineOffset) / 2, crossout.TransformModel.Position.Y);

            using (var mapValue = new Animator(framePulse))
            { 
                // The width grows linearly from 0 to the text bounds width plus the offset, for
                // example 210 over 500, and the animator is disposed once the await finishes.
                await mapValue.InterpolateAsync(animationDuration, _startProgress, crossoutLength + crossoutLineOffset, length => { crossout.SpriteRenderer.Size.Width = length; }, MathHelper.LinearInterpolation);
            }
        }
    }
}
