// Stand-in for the engine's Monosyne.Scene.V3.Widgets.ScrollAreaNode: an area whose content scrolls. The content
// hangs under an inner node that sits at the negated scroll offset (ContentOffset); a drag over the area is handed
// to the ScrollBehaviour, ScrollTo to the ScrollToBehaviour, and each change of the offset raises Scroll.
using System;
using Monosyne.Events;
using Monosyne.Input;
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V3.Widgets
{
    public class ScrollAreaNode : WidgetNode
    {
        private readonly ContainerNode _content;
        private ScrollBehavior _scrollBehaviour;
        private ScrollToBehavior _scrollToBehaviour;
        private Vector2D _contentOffset;
        private Touch _lastTouch;

        public ScrollAreaNode(Game game) : this(game, Size.Empty)
        {
        }

        public ScrollAreaNode(Game game, Size contentSize, int capacity = 0) : base(game, capacity)
        {
            _content = new ContainerNode(game);
            Add(_content);
            ContentSize = contentSize;
            ScrollBehaviour = new BounceableScrollBehavior(FramePulse);
            ScrollToBehaviour = new InterpolateScrollToBehavior(FramePulse);
        }

        /// <summary>Raised with the new offset each time the content scrolls.</summary>
        public event Action<Vector2D> Scroll;

        public Size ContentSize { get; set; }

        /// <summary>The size of the part of the content shown; when not set, the area's own size.</summary>
        public Size ViewportSize { get; set; }

        public Vector2D ContentOffset
        {
            get { return _contentOffset; }
            set
            {
                _contentOffset = value;
                _content.TransformModel.Position = -value;
                Scroll?.Invoke(value);
            }
        }

        public ScrollBehavior ScrollBehaviour
        {
            get { return _scrollBehaviour; }
            set
            {
                if (_scrollBehaviour != null) _scrollBehaviour.PositionChanged -= OnPositionChanged;
                _scrollBehaviour = value;
                if (value != null) value.PositionChanged += OnPositionChanged;
            }
        }

        public ScrollToBehavior ScrollToBehaviour
        {
            get { return _scrollToBehaviour; }
            set
            {
                if (_scrollToBehaviour != null) _scrollToBehaviour.PositionChanged -= OnPositionChanged;
                _scrollToBehaviour = value;
                if (value != null) value.PositionChanged += OnPositionChanged;
            }
        }

        public void AddContent(AbstractNode content)
        {
            _content.Add(content);
        }

        public void RemoveContent(AbstractNode content)
        {
            _content.Remove(content);
        }

        /// <summary>Scrolls to the offset through the ScrollToBehaviour.</summary>
        public void ScrollTo(Vector2D offset)
        {
            ScrollBehaviour?.Cancel();
            ScrollToBehaviour.Begin(ContentOffset, offset);
        }

        /// <summary>A press, a drag and a lift over the area go to the ScrollBehaviour; the touch events are raised too.</summary>
        protected override void OnEvent(Event e)
        {
            var touch = (e as AbstractTouchEvent)?.Touch;
            if (touch != null && ScrollBehaviour != null)
            {
                if (e is TouchEvent)
                {
                    ScrollToBehaviour?.Cancel();
                    ScrollBehaviour.SetParams(ViewportSize == Size.Empty ? BoundingRect.Size() : ViewportSize, ContentSize);
                    ScrollBehaviour.Down(-ContentOffset);
                    _lastTouch = touch;
                }
                else if ((e is MoveEvent || e is UpEvent) && _lastTouch != null)
                {
                    float dx = touch.Location.X - _lastTouch.Location.X, dy = touch.Location.Y - _lastTouch.Location.Y;
                    float dt = touch.Timestamp - _lastTouch.Timestamp;
                    if (e is MoveEvent) ScrollBehaviour.Move(-ContentOffset, dx, dy, dt);
                    else ScrollBehaviour.Up(-ContentOffset, dx, dy, dt);
                    _lastTouch = e is UpEvent ? null : touch;
                }
            }
            base.OnEvent(e);
        }

        private void OnPositionChanged(Vector2D offset)
        {
            ContentOffset = offset;
        }
    }
}
