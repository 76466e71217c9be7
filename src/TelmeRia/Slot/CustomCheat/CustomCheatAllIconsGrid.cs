/*
 * Builds a cheat icon grid that shows every icon the icon model can supply, and makes it scroll
 * when those icons need more rows than the grid was given. Create first probes the model to find
 * how many rows are needed. When that number is larger than the row count, it stretches the
 * container and wraps the icon scene in a scroll area. Only after that does it call the base setup
 * and create one cell per row and column. AddIcon then places cells inside the scroll area if one
 * was made.
 */
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ContentSystem;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;


namespace TelmeRia.Slot.CustomCheat
{
    internal class CustomCheatAllIconsGrid : CustomCheatGrid
    {
        /// <summary>
        /// Upper bound, exclusive, on the plain icon ids that Create probes.
        /// </summary>
        private const int MAX_AVAILABLE_ICONS_COUNT = 70;
        /// <summary>
        /// Multiplier used to derive a long-icon id from a plain id: id 3 becomes 3 * 100 + 1 =
        /// 301.
        /// </summary>
        private const int MIN_LONG_ICON_INDEX = 100;
        /// <summary>
        /// Stays null unless Create finds more rows are needed than the grid was given; AddIcon
        /// checks it to decide where a cell goes.
        /// </summary>
        private ScrollAreaNode _scrollArea;

        public CustomCheatAllIconsGrid(ContentNode contentNode, GameComponent placeholder, IIconModel iconModel, int columnsCount, int rowsCount) :
            base(contentNode, placeholder, iconModel, columnsCount, rowsCount)
        {
        }

        public override void Create()
        {
            // currId is the 1-based row of the current id, i counts ids within that row, and
            // biggestId ends as the row of the last id that returned an icon.
            int currId = 1;
            int i = 0;
            int biggestId = 0;

            for (var id = 0; id < MAX_AVAILABLE_ICONS_COUNT; id++)
            {
                var icon = _iconModel.Icon(id, false);
                // When the plain id has no icon, the derived long-icon id is tried. For id 0 the
                // derived id is 1, which fails the check below, so id 0 never falls back.
                if (icon == null)
                {
                    //fix for long icons
                    var longIconId = id * MIN_LONG_ICON_INDEX + 1;
                    if (longIconId > MIN_LONG_ICON_INDEX)
                        icon = _iconModel.Icon(longIconId, false);
                }

                if (icon != null)
                    biggestId = currId;

                // With 5 columns, ids 0 to 4 are row 1 and ids 5 to 9 are row 2. If the last icon
                // found is id 12, biggestId is 3.
                if (++i % _columnsCount == 0)
                {
                    i = 0;
                    currId++;
                }
            }

            if (biggestId > _rowsCount)
            {
                // Needing 7 rows when 5 were given gives a coefficient of 1.4, so a 500-high
                // container becomes 700.
                var scaleCoefficient = (float)biggestId / _rowsCount;
                var bgScaledSize = _container.GetSize();
                var defaultContentSize = bgScaledSize;
                _container.SetSize(new Size(bgScaledSize.Width, (int)(bgScaledSize.Height * scaleCoefficient)));
                _rowsCount = biggestId;
                // The scroll area is sized to the stretched container, but its touch and bounding
                // rectangles keep the old size, so it shows the original window and scrolls over
                // the taller content.
                _scrollArea = new ScrollAreaNode(_game, _container.GetSize()) { TouchableArea = new Rectangle(defaultContentSize) };
                _iconsScene.BoundingRect = new Rectangle(_container.GetSize());
                _scrollArea.BoundingRect = new Rectangle(defaultContentSize);
                _container.AddChild(_scrollArea);
                _scrollArea.AddContent(_iconsScene);
            }

            // _scrollArea must already be set when cells are added, so that the AddIcon override
            // sends them into it. That is why this call comes after the resize.
            base.Create();

            var index = 0;
            // Cells are indexed in row-major order, matching the way ids were grouped into rows
            // above.
            for (int y = 0; y < _rowsCount; y++)
            {
                for (int x = 0; x < _columnsCount; x++)
                {
                    CreateIcon(new CheatIconInfo(index++, x, y));
                }
            }
        }

        protected override void AddIcon(CustomCheatIcon cell)
        {
            if (_scrollArea != null)
                _scrollArea.AddContent(cell);
            else
                base.AddIcon(cell);
        }
    }
}
