using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot166.Jackpot
{
    /// <summary>
    /// One social jackpot item of the panel (jackpot_{index}): its prize text is the item's JP_txt node,
    /// the text node the panel's jackpot holders use.
    /// </summary>
    public class Slot166JackpotItem
    {
        private const string TextName = "JP_txt";

        private readonly ContainerNode _node;

        public Slot166JackpotItem(ContainerNode node, int index)
        {
            _node = node;
        }

        public void SetText(string text)
        {
            _node.FindById(TextName).GetFormattedTextLine().Text = text;
        }
    }
}
