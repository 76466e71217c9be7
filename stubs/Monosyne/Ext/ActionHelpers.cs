// Stand-in for the engine's Monosyne.Ext.ActionHelpers: ready-made actions for progress bars, counting numbers on
// text nodes and moving nodes, and running an action on a node's frame loop.
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext.Actions;
using Monosyne.Renderers;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace Monosyne.Ext
{
    public static class ActionHelpers
    {
        public static AbstractIntervalAction GetAnimateProgressBarValueAction(ProgressBarNode progressBar, float from, float to, int durationInMilliseconds)
        {
            return new AnimateProgressBarValueActionV3(progressBar, from, to, durationInMilliseconds);
        }

        /// <summary>Runs the action on the component's frame loop; finishes when it has ended, cancelled with the token.</summary>
        public static Task StartActionAsync(this GameComponent component, AbstractAction action, CancellationToken cancellationToken = default)
        {
            return component.Game.FramePulse.StartActionAsync(action, cancellationToken);
        }

        /// <summary>Counts the number shown on the text component up (or down) to the value over the duration, with comma
        /// separators unless told otherwise; null when the component shows no text.</summary>
        public static AbstractIntervalAction GetAnimateTextLabelDigitAction(this GameComponent text, long value, float durationInMilliseconds,
            bool commaSeparated = true)
        {
            var renderer = GetTextRenderer(text);
            if (renderer == null)
            {
                return null;
            }

            var action = new InterpolateIntervalAction<long>();
            action.WithParameters(durationInMilliseconds, 0, value, (from, to, t) => from + (long) System.Math.Round((to - from) * (double) t))
                .WithAction(shown => renderer.Text = commaSeparated ? shown.ToCommaSeparatedString() : shown.ToString(CultureInfo.InvariantCulture));
            action.Beginning += () => action.StartValue = ShownNumber(renderer);
            return action;
        }

        public static AbstractIntervalAction GetAnimateTextLabelDigitActionV3(this BitmapTextNode text, long value, int durationInMilliseconds)
        {
            return text.GetAnimateTextLabelDigitAction(value, durationInMilliseconds);
        }

        /// <summary>Starts counting the text component's number to the value on its frame loop.</summary>
        public static void AnimateDigitValue(this GameComponent text, long value, int durationInMilliseconds)
        {
            var action = text.GetAnimateTextLabelDigitAction(value, durationInMilliseconds);
            if (action != null)
            {
                new ActionActivator(text.Game.FramePulse, action).Start();
            }
        }

        /// <summary>Moves the node evenly to the position (in its parent's space) over the duration.</summary>
        public static Task MoveAsync(this AbstractNode node, Vector2D position, int durationInMilliseconds, CancellationToken cancellationToken = default)
        {
            var move = new InterpolateIntervalAction<Vector2D>()
                .WithParameters(durationInMilliseconds, node.TransformModel.Position, position, Vector2D.LinearInterpolation)
                .WithAction(value => node.TransformModel.Position = value);
            move.Beginning += () => move.StartValue = node.TransformModel.Position;
            return node.StartActionAsync(move, cancellationToken);
        }

        private static ITextRenderer GetTextRenderer(GameComponent text)
        {
            return (text as AbstractTextRendererNode)?.TextRenderer ?? (text as AbstractTextRendererSceneObject)?.TextRenderer;
        }

        private static long ShownNumber(ITextRenderer renderer)
        {
            var digits = (renderer.Text ?? string.Empty).Replace(",", string.Empty).Trim();
            return long.TryParse(digits, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out var shown) ? shown : 0;
        }
    }
}
