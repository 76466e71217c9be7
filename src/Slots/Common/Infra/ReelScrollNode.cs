using System;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Scene.V3.Widgets;

namespace Slots.Common.Infra
{
    /// <summary>
    /// A reel of text rows scrolled up and down, one row per item of its content; the item in the middle row is the
    /// one selected. A drag that comes to rest settles on the nearest row.
    /// </summary>
    public class ReelScrollNode : ScrollAreaNode
    {
        private readonly AbstractScrollItemsContent _content;
        private int _rowHeight;

        public ReelScrollNode(Game game, AbstractScrollItemsContent content) : base(game)
        {
            _content = content;
            ScrollBehaviour.ScrollFinished += () => ScrollTo(SelectedIndex);
        }

        /// <summary>
        /// The name of the item in the middle row.
        /// </summary>
        public string SelectedName => _content.Items[SelectedIndex];

        private int SelectedIndex => _rowHeight <= 0
            ? _content.SelectedIndex
            : Math.Max(0, Math.Min(_content.Items.Count - 1, (int) Math.Round(ContentOffset.Y / _rowHeight)));

        /// <summary>
        /// Makes a row for each item, MaxVisibleCount rows to the given size, with room above the first and below
        /// the last for either to stand in the middle, and shows the content's selected item in the middle row.
        /// </summary>
        public async Task InitializeReelScroll(Func<Task<TextScrollNode>> itemFactory, Size size)
        {
            _rowHeight = size.Height / _content.MaxVisibleCount;
            var padding = _content.MaxVisibleCount / 2;
            for (var i = 0; i < _content.Items.Count; i++)
            {
                var row = await itemFactory();
                row.Text = _content.Items[i];
                row.TransformModel.Position = new Vector2D(0, (i + padding) * _rowHeight);
                AddContent(row);
            }

            TouchableArea = new Rectangle(size);
            ViewportSize = size;
            ContentSize = new Size(size.Width, (_content.Items.Count + 2 * padding) * _rowHeight);
            ContentOffset = new Vector2D(0, _content.SelectedIndex * _rowHeight);
        }

        /// <summary>
        /// Scrolls the item at the index into the middle row.
        /// </summary>
        public void ScrollTo(int index)
        {
            ScrollTo(new Vector2D(0, index * _rowHeight));
        }
    }
}
