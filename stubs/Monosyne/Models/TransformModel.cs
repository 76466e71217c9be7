// Stand-in for the engine's Monosyne.Models.TransformModel: a node's place (position, angle in degrees, scale
// about an origin) and the vectors it maps from the node's space to its parent's.
using System;

namespace Monosyne.Models
{
    public class TransformModel
    {
        public Vector2D Position { get; set; }

        public float PositionX
        {
            get { return Position.X; }
            set { Position = new Vector2D(value, Position.Y); }
        }

        public float PositionY
        {
            get { return Position.Y; }
            set { Position = new Vector2D(Position.X, value); }
        }

        public float Angle { get; set; }

        public Vector2D Scale { get; set; } = Vector2D.One;

        public Vector2D Origin { get; set; }

        public Color Color { get; set; } = Color.White;

        /// <summary>The transform from the node's space to the world's; set by CalculateTransformModel.</summary>
        public TransformModel WorldTransform { get; internal set; }

        /// <summary>Maps a point of the node's space into its parent's.</summary>
        public Vector2D TransformVector(Vector2D v)
        {
            var p = (v - Origin) * Scale;
            double a = Angle * Math.PI / 180;
            float cos = (float) Math.Cos(a), sin = (float) Math.Sin(a);
            return new Vector2D(p.X * cos - p.Y * sin, p.X * sin + p.Y * cos) + Position;
        }

        /// <summary>Maps a point of the parent's space back into the node's.</summary>
        public Vector2D InvertTransformVector(Vector2D v)
        {
            var p = v - Position;
            double a = -Angle * Math.PI / 180;
            float cos = (float) Math.Cos(a), sin = (float) Math.Sin(a);
            return new Vector2D(p.X * cos - p.Y * sin, p.X * sin + p.Y * cos) / Scale + Origin;
        }

        /// <summary>This transform followed by the parent's: the one that maps straight into the parent's parent.</summary>
        internal TransformModel Then(TransformModel parent)
        {
            return new TransformModel
            {
                Position = parent.TransformVector(TransformVector(Vector2D.Zero) + Origin * Scale),
                Angle = Angle + parent.Angle,
                Scale = Scale * parent.Scale,
                Origin = Origin,
                Color = Color
            };
        }
    }
}
