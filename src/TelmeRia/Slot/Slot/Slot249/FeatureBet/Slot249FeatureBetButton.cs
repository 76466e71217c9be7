/*
 * Feature-bet button that adds a multiplier label to the Slot221 button.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot249.FeatureBet
{
    public class Slot249FeatureBetButton : Slot221.FeatureBetButton
    {
        private readonly AbstractTextRendererNode _multiplierTextObject;

        public Slot249FeatureBetButton(int index, ButtonNode button, IList<AbstractTextRendererNode> texts, AbstractTextRendererNode multiplierTextObject) : base(index, button, texts)
        {
            _multiplierTextObject = multiplierTextObject;
        }

        /// <summary>
        /// Pairs each multiplier with the text at the same index and joins them into one string.
        /// Multipliers [2,5] with texts ["A ","B "] give "A 2xB 5x". The text list needs at least
        /// as many items as the multiplier list.
        /// </summary>
        public void SetMultiplier(IList<int> multiplierList, IList<string> multiplierTextList)
        {
            string multiplierText = string.Empty;
            for(int i = 0; i < multiplierList.Count; i++)
            {
                multiplierText += multiplierTextList[i] + $"{multiplierList[i]}x";
            }
            _multiplierTextObject.TextRenderer.Text = multiplierText;
        }
    }
}
