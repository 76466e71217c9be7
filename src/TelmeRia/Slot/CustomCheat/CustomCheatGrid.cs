/*
 * Lays out a grid of icon cells inside a container. Each cell shows an icon id as text and, when
 * the icon model has a matching icon, a sprite in a shared icon layer. Create must run before
 * CreateIcon, because Create allocates the cell array and works out the cell size. Touching a cell
 * raises Clicked with the cell's current icon id and its position.
 */
using System;
using System.Collections.Generic;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine;
using Monosyne.Content;
using TelmeRia.Core.ReelsSceneObjects;
using ContentSystem;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.CustomCheat
{
    internal class CustomCheatGrid : IDisposable
    {
        private const string CELL_FONT_NAME = "1.fnt";

        private Size _gridSize;
        private Size _cellSize;
        private CustomCheatIcon[,] _cells;

        private readonly ContentNode _contentNode;

        protected readonly int _columnsCount;
        protected int _rowsCount;
        protected readonly GameComponent _container;
        protected readonly IIconModel _iconModel;
        protected readonly IconsNode _iconsScene;
        protected readonly Game _game;

        /// <summary>
        /// Starts as a no-op delegate, so a click can invoke it even when no one has assigned a
        /// handler.
        /// </summary>
        public Action<CheatIconInfo> Clicked = _ => { };

        public CustomCheatGrid(ContentNode contentNode, GameComponent container, IIconModel iconModel, int columnsCount, int rowsCount)
        {
            _contentNode = contentNode;

            _columnsCount = columnsCount;
            _rowsCount = rowsCount;

            _container = container;
            _iconModel = iconModel;

            _game = _container.Game;
            _iconsScene = new IconsNode(_container.Game);
        }

        public virtual void Create()
        {
            var containerSize = _container.GetSize();
            _gridSize = containerSize;
            _cells = new CustomCheatIcon[_columnsCount, _rowsCount];

            // The container is split evenly. For example, a 500 by 300 container with 5 columns
            // and 3 rows gives cells of 100 by 100.
            _cellSize = new Size(_gridSize.Width / _columnsCount, _gridSize.Height / _rowsCount);

            // The shared icon layer is added to the container only once, even if Create runs
            // again.
            if (_iconsScene.Parent == null)
            {
                _container.AddChild(_iconsScene);
            }
        }

        public void CreateIcon(CheatIconInfo info)
        {
            var cell = CreateCheatIcon(info.DrawIndex);
            AddIcon(cell);

            // The handler reads the icon's id when the click happens, so it reports the current id
            // after a change. The column and row come from the info captured when the cell was
            // created.
            cell.Selected += icon => Clicked(new CheatIconInfo(icon.IconIndex, info.Column, info.Row));

            cell.SetPosition(info.Column, info.Row);
            _cells[info.Column, info.Row] = cell;
        }

        /// <summary>
        /// The reels are read row first, while the cell array is indexed column first. Every cell
        /// must already exist, or the call fails on a null cell.
        /// </summary>
        public void UpdateAll(List<List<int>> viewReels)
        {
            for (var row = 0; row < _rowsCount; row++)
            {
                for (var column = 0; column < _columnsCount; column++)
                {
                    _cells[column, row].ChangeIconIndex(viewReels[row][column]);
                }
            }
        }

        protected virtual void AddIcon(CustomCheatIcon cell)
        {
            _container.AddChild(cell);
        }

        /// <summary>
        /// Targets only the one cell at the info's column and row.
        /// </summary>
        public void ChangeIcon(CheatIconInfo info)
        {
            _cells[info.Column, info.Row].ChangeIconIndex(info.DrawIndex);
        }

        private CustomCheatIcon CreateCheatIcon(int drawIndex)
        {
            var text = new BitmapTextNode(_game, _contentNode.ContentManager) { FontName = CELL_FONT_NAME };
            return new CustomCheatIcon(drawIndex, _game, _iconModel, text, _iconsScene, _cellSize);
        }

        /// <summary>
        /// Only clears the sprites in the shared icon layer. The cell nodes are left in the
        /// container.
        /// </summary>
        public void Dispose()
        {
            _iconsScene.DrawableIcons.Clear();
        }
    }

    /// <summary>
    /// A value type, so assigning it copies it. Changing a stored copy does not affect the one
    /// passed to an event.
    /// </summary>
    internal struct CheatIconInfo
    {
        public int DrawIndex;
        public int Column;
        public int Row;

        public CheatIconInfo(int drawIndex, int column, int row)
        {
            DrawIndex = drawIndex;
            Column = column;
            Row = row;
        }
    }
}
