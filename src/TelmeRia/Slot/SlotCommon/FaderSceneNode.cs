/*
 * Draws one quad over the whole projection area and animates its alpha to dim the scene behind it.
 * The show and hide animations interpolate alpha linearly between Fade.X and Fade.Y over Duration,
 * writing the value into Color on every change, and Draw reads it. Nothing is drawn while alpha is
 * 0. The quad's rectangle is taken from the projection planes once, in the constructor.
 */
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Graphics.Effects;
using Monosyne.Scene.V3;
using Monosyne.Graphics;
using Monosyne.Utils;
using TelmeRia.Shared.Slot.SlotCommon;
using Monosyne.Components;

namespace TelmeRia.Slot.SlotCommon
{
    internal class FaderSceneNode : RenderStatesNode, IFaderObject
    {
        /// <summary>
        /// Only the alpha is ever written; it starts at 0, so the node draws nothing until a show
        /// animation runs.
        /// </summary>
        Color Color;
        /// <summary>
        /// X is the hidden alpha and Y the shown alpha, 0 and 150 by default.
        /// </summary>
        Point Fade;
        RectangleF FadeRect;
        float Duration = 250f;

        Game _game;

        public GameComponent FaderObject
        {
            get
            {
                return this;
            }
        }

        public FaderSceneNode(Game game)
            : base(game, 0)
        {
            _game = game;

            Fade = new Point(0, 150);
            Rectangle dp = RectangleF.ToRectangle(game.RenderContext.DeviceContext.ProjectionState.Description.Planes);

            FadeRect = new RectangleF(dp.X, dp.Y, dp.Width, dp.Height);
            RenderStates.BlendState = game.RenderSupport.BlendStatesManager.NonPremultAlphaBlend;
        }

        private AbstractIntervalAction GetFadeAnimation(int start, int stop)
        {
            // Duration is read when the action is created, so WithDuration only affects animations
            // made afterwards.
            InterpolateIntervalAction<float> t = new InterpolateIntervalAction<float>()
            .WithParameters(Duration, start, stop, MathHelper.LinearInterpolation);
            t.ValueChange += delegate (float x)
            {
                // Cast to byte, so fade values must stay within 0 to 255.
                Color.A = (byte)x;
            };
            return t;
        }

        public AbstractIntervalAction GetShowFadeAnimation()
        {
            return GetFadeAnimation(Fade.X, Fade.Y);
        }

        public AbstractIntervalAction GetHideFadeAnimation()
        {
            return GetFadeAnimation(Fade.Y, Fade.X);
        }

        /// <summary>
        /// Returns this so the call can be chained with WithDuration.
        /// </summary>
        public FaderSceneNode WithMaxFade(int fade)
        {
            Fade.Y = fade;
            return this;
        }

        public FaderSceneNode WithDuration(float duration)
        {
            Duration = duration;
            return this;
        }

        public override void Draw(RenderContext renderContext)
        {
            // Fully transparent, so the batch and effect work is skipped.
            if (Color.A == 0)
            {
                return;
            }
            Effect e = _game.RenderSupport.EffectFactory.CreateEffect((uint)VertexColor.IntType);

            renderContext.BatchStateManager.PushStates(e);
            renderContext.QuadBatch.BeginBatch(null, 1);
            Vector2D origin = Vector2D.Zero;
            Matrix2D transform = Matrix2D.Identity;
            // Adds FadeRect untextured (the batch was begun with a null texture) using the
            // vertex-colour effect pushed above, tinted by Color.
            renderContext.QuadBatch.AddQuad(ref FadeRect, 0, 0, 0, 0, ref origin, ref transform, ref Color);
            renderContext.BatchStateManager.PopStates();
        }
    }
}
