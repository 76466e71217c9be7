/*
 * Drives a contest progress bar by scaling its model horizontally to the progress value and
 * blending its color toward ProgressRedColor.
 */
using Monosyne;
using Monosyne.Models;

namespace ZALVETIA.Common.UserInterface.Contests
{
    public class ContestProgress
    {
        private readonly TransformModel _model;
        private readonly Color _initialColor;

        private static readonly Color ProgressRedColor =
            new Color(byte.MaxValue, 61, 26);
        
        public ContestProgress(TransformModel model)
        {
            _model = model;
            _initialColor = model.Color;
        }
        
        /// <summary>
        /// Progress 0.5 gives half the X scale and a color halfway between the initial color and
        /// ProgressRedColor; Y scale is unchanged.
        /// </summary>
        public void Update(double progress)
        {
            _model.Scale = new Vector2D((float) progress, _model.Scale.Y);
            _model.Color = Color.LinearInterpolation(_initialColor, ProgressRedColor, (float)progress);
        }
    }
}
