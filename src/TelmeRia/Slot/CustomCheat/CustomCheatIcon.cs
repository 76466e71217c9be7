/*
 * A touchable grid cell that shows an icon id as text and, if the icon model resolves one, adds an
 * icon sprite to a shared icon layer. The sprite is placed at the cell's position, so SetPosition
 * has to run before the sprite can appear in the right place. Changing the id replaces the text
 * and the sprite, and touching the cell raises Selected with the cell itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Monosyne;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine;
using TelmeRia.Core.ReelsSceneObjects;
using Monosyne.Scene.V3;
using ReelsEngine.ReelsSceneObjects;

namespace TelmeRia.Slot.CustomCheat
{
    internal class CustomCheatIcon : ButtonNode
    {
        private readonly IIconModel _iconModel;
        private readonly IconsNode _iconsSceneObject;
        private readonly Size _iconSize;
        private readonly BitmapTextNode _txtSceneObject;
        private IconsInfo _iconInfo;

        public event Action<CustomCheatIcon> Selected;
        public int IconIndex => _index;
        public bool IsSpritePresent { get; private set; }

        /// <summary>
        /// Starts at -1 and is overwritten in the constructor with the given icon id.
        /// </summary>
        private int _index = -1;

        public CustomCheatIcon(int iconIndex, Game game, IIconModel iconModel, BitmapTextNode txtSceneObject, IconsNode iconsSceneObject, Size iconSize)
            : base(game)
        {
            _index = iconIndex;
            _iconModel = iconModel;
            _iconsSceneObject = iconsSceneObject;
            _iconSize = iconSize;
            AddChild(txtSceneObject);
            _txtSceneObject = txtSceneObject;
            _txtSceneObject.TextRenderer.Text = iconIndex.ToString();
            Clicked += ButtonOnClicked;
        }

        public void SetPosition(int column, int row)
        {
            TouchableArea = new Rectangle(0, 0, _iconSize.Width, _iconSize.Height);
            BoundingRect = new Rectangle(_iconSize);
            Disabled = false;
            TransformModel.Position = new Vector2D(column * _iconSize.Width, row * _iconSize.Height);
            // The sprite copies TransformModel.Position, so it has to be added after the position
            // is set above.
            AddIconSprite(_index);
        }

        public void ChangeIconIndex(int newIndex)
        {
            // Does nothing when the id is unchanged, so the same sprite is not removed and added
            // again.
            if (newIndex == _index) return;

            _index = newIndex;
            _txtSceneObject.TextRenderer.Text = newIndex.ToString();
            RemoveIconSprite();
            AddIconSprite(newIndex);
        }

        private void ButtonOnClicked()
        {
            Selected?.Invoke(this);
        }

        private void AddIconSprite(int iconId)
        {
            var icon = _iconModel.Icon(iconId);
            // When no icon is found for an id above zero, a second id of the form id * 100 + 1 is
            // tried. For example, 7 falls back to 701.
            if (icon == null && iconId > 0)
            {
                var defaultIconId = iconId * 100 + 1;
                icon = _iconModel.Icon(defaultIconId);
            }

            // When neither id resolves, the cell shows only its number text.
            if (icon == null)
                return;

            IsSpritePresent = true;

            _iconInfo = new IconsInfo
            {
                Icon = icon,
                Position = TransformModel.Position
            };

            _iconsSceneObject.DrawableIcons.Add(_iconInfo);
        }

        /// <summary>
        /// Removes only the sprite entry this cell added last, leaving other cells' entries in the
        /// shared layer.
        /// </summary>
        private void RemoveIconSprite()
        {
            if (_iconsSceneObject.DrawableIcons.Contains(_iconInfo))
            {
                _iconsSceneObject.DrawableIcons.Remove(_iconInfo);
            }
        }
    }
}
