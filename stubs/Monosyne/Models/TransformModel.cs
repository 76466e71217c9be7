// Stand-in for the engine's Monosyne.Models.TransformModel: a node's place (position, angle in degrees, scale
// about an origin) and the vectors it maps from the node's space to its parent's. A change marks it dirty until its
// world transform is worked out again.
using System;

namespace Monosyne.Models
{
    public class TransformModel : AbstractModel
    {
        public const int IntType = 0;

        private Vector2D _position;
        private float _angle;
        private Vector2D _scale = Vector2D.One;
        private Vector2D _origin;
        private Vector2D _skew;
        private bool _dirty = true;
        private TransformModel _worldTransform;

        public Vector2D Position
        {
            get { return _position; }
            set { _position = value; _dirty = true; }
        }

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

        public float Angle
        {
            get { return _angle; }
            set { _angle = value; _dirty = true; }
        }

        public Vector2D Scale
        {
            get { return _scale; }
            set { _scale = value; _dirty = true; }
        }

        public float ScaleX
        {
            get { return Scale.X; }
            set { Scale = new Vector2D(value, Scale.Y); }
        }

        public float ScaleY
        {
            get { return Scale.Y; }
            set { Scale = new Vector2D(Scale.X, value); }
        }

        public Vector2D Origin
        {
            get { return _origin; }
            set { _origin = value; _dirty = true; }
        }

        /// <summary>The shear of the node; kept for drawing, which the stand-in does not do.</summary>
        public Vector2D Skew
        {
            get { return _skew; }
            set { _skew = value; _dirty = true; }
        }

        /// <summary>The rotation and scale part of the transform.</summary>
        public Matrix2D Transform => Matrix2D.CreateScaleRotation(Scale, Angle);

        /// <summary>Whether the transform changed since its world transform was last worked out.</summary>
        public DirtyFlags WorldDirty => _dirty ? DirtyFlags.Transform : DirtyFlags.None;

        /// <summary>Works the world transform out anew: through the owning node's parents, or as this one alone.</summary>
        internal System.Func<TransformModel> WorldCalculator { get; set; }

        public Color Color { get; set; } = Color.White;

        /// <summary>The transform from the node's space to the world's; set by CalculateTransformModel, worked out when asked
        /// before (a node made since the last frame).</summary>
        public TransformModel WorldTransform
        {
            get => _worldTransform ?? WorldCalculator?.Invoke() ?? Then(new TransformModel());
            internal set => _worldTransform = value;
        }

        public override void CalculateWorldParams()
        {
            if (WorldCalculator != null) WorldCalculator();
            else WorldTransform = Then(new TransformModel());
            _dirty = false;
        }

        /// <summary>Maps a point of the node's space into its parent's.</summary>
        public Vector2D TransformVector(Vector2D v)
        {
            var p = (v - Origin) * Scale;
            double a = Angle * System.Math.PI / 180;
            float cos = (float) System.Math.Cos(a), sin = (float) System.Math.Sin(a);
            return new Vector2D(p.X * cos - p.Y * sin, p.X * sin + p.Y * cos) + Position;
        }

        /// <summary>Maps a point of the parent's space back into the node's.</summary>
        public Vector2D InvertTransformVector(Vector2D v)
        {
            var p = v - Position;
            double a = -Angle * System.Math.PI / 180;
            float cos = (float) System.Math.Cos(a), sin = (float) System.Math.Sin(a);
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
