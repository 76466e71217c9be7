/*
 * Keeps, for each configured icon id, the text nodes with a given id inside both the static and
 * the animated variant of that icon, and writes one formatted number into all of them. Initialize
 * builds the id-to-nodes lookup and must run before any update. UpdateValues forwards each pair of
 * a value map to UpdateValue, which formats the number with FormatValue.
 */
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;
using System;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot218.IconsPriceProvider
{
    public class IconsValueController : IIconsValueController
    {
        private readonly IIconModel _iconModel;
        private readonly IEnumerable<int> _iconIds;
        private readonly string _textId;

        /// <summary>
        /// Null until Initialize runs, so an update before that throws NullReferenceException.
        /// </summary>
        private Dictionary<int, List<GameComponent>> _icons;

        public IconsValueController(IIconModel iconModel, IEnumerable<int> iconIds, string textId)
        {
            _iconModel = iconModel;
            _iconIds = iconIds;
            _textId = textId;
        }

        public void Initialize()
        {
            // Rebuilt on every call, so calling Initialize again drops the earlier lookup.
            _icons = new Dictionary<int, List<GameComponent>>();

            foreach (var iconId in _iconIds)
            {
                var result = new List<GameComponent>();
                result.AddRange(CollectTexts(iconId, false));
                result.AddRange(CollectTexts(iconId, true));

                // Dictionary.Add throws ArgumentException if _iconIds holds the same id twice.
                _icons.Add(iconId, result);
            }
        }

        public void UpdateValue(int iconId, long value)
        {
            // The indexer throws KeyNotFoundException for an id not given at construction, and
            // FormatValue runs once per text node.
            _icons[iconId].ForEach(x => x.GetFormattedTextLine().Text = FormatValue(value));
        }

        public void UpdateValues(IReadOnlyDictionary<int, long> iconValues)
        {
            // Pairs are forwarded one by one, so an unknown key throws partway, leaving icons
            // handled before it already updated.
            iconValues.ForEach(x => UpdateValue(x.Key, x.Value));
        }

        public string FormatValue(long value)
        {
            return value.ToShortenedString(3, 1, "#.#", TypeExtensions.RoundingMode.Default);
        }

        private IEnumerable<GameComponent> CollectTexts(int iconId, bool animated)
        {
            // The false and true arguments select the static and the animated variant; a variant
            // that comes back null adds no nodes.
            var anim = _iconModel.Icon(iconId, animated);
            if (anim == null)
            {
                return Array.Empty<GameComponent>();
            }

            return anim.FindAllById<AbstractTextRendererNode>(_textId);
        }
    }
}
