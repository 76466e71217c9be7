/*
 * Wraps one button and its text nodes as a single bet choice: SetValue writes the same shortened
 * amount into every text node, and the first click raises Selected with the button's index.
 */
using System;
using System.Collections.Generic;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Tools;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot221
{
    public class FeatureBetButton
    {
        public event Action<int> Selected;

        private readonly ButtonNode _button;
        private readonly IList<AbstractTextRendererNode> _texts;

        public int Index { get; }

        public FeatureBetButton(int index, ButtonNode button, IList<AbstractTextRendererNode> texts)
        {
            Index = index;
            _button = button;
            _texts = texts;
            _button.Clicked += ClickHandler;
        }

        public void SetValue(long value)
        {
            _texts.ForEach(t => t.TextRenderer.Text = value.ToShortenedString());
        }

        private void ClickHandler()
        {
            // The handler unsubscribes itself before raising Selected, so each instance reports
            // one selection only and later clicks raise nothing.
            _button.Clicked -= ClickHandler;
            Selected?.Invoke(Index);
        }
    }
}
