/*
 * Gathers every `amount` text node from both variants of one icon (the second fetched with `true`)
 * and writes a shared value into all of them as a dollar amount with comma separators.
 */
using System.Collections.Generic;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot111
{
    class Slot111IconsValueProvider
    {
        private const string BitmapTextLink = "amount";

        private readonly List<BitmapTextNode> _textFields = new List<BitmapTextNode>();

        /// <summary>
        /// Each call appends to the list, so registering the same icon twice updates its texts
        /// twice until `UnRegister` clears the list.
        /// </summary>
        public void Register(IIconModel iconModel, int iconId)
        {
            _textFields.AddRange(CollectTexts(iconModel.Icon(iconId)));
            _textFields.AddRange(CollectTexts(iconModel.Icon(iconId, true)));
        }

        private List<BitmapTextNode> CollectTexts(GameComponent obj)
        {
            if (obj == null)
            {
                // A missing icon variant contributes nothing instead of failing.
                return new List<BitmapTextNode>();
            }

            return obj.FindAllById<BitmapTextNode>(BitmapTextLink);
        }

        public void UnRegister()
        {
            _textFields.Clear();
        }

        public void SetValue(long value)
        {
            _textFields.ForEach(x =>
            {
                x.TextRenderer.Text = "$" + value.ToCommaSeparatedString();
            });
        }
    }
}
