/*
 * Drives the panel line for one rapid count. SetWin writes the amount as comma-separated text. The
 * other calls post state-machine events to the line node, and Win also posts "jackpot" to the win
 * area. EmptyRapidLineAnimation implements the same interface with no effect.
 */
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot240.Rapids
{
    public class EmptyRapidLineAnimation : IRapidLineAnimation
    {
        public void Dim()
        {
            
        }

        public void Reset()
        {
           
        }

        public void SetWin(long win)
        {
           
        }

        public void Win()
        {
            
        }
    }
    public class RapidLineAnimation : IRapidLineAnimation
    {
        private readonly AbstractNode _winArea;
        private readonly AbstractNode _line;
        private readonly AbstractTextRendererNode _text;
        public RapidLineAnimation(AbstractNode winArea, AbstractNode line, AbstractTextRendererNode text)
        {
            _winArea = winArea;
           _line = line;
            _text = text;
        }
        public void SetWin(long win)
        {
            _text.TextRenderer.Text = win.ToCommaSeparatedString();
        }

        public void Win()
        {
           // The win area node is passed in by the caller, so several lines can share it.
           _winArea.PostStateMachineEvent("jackpot");
            _line.PostStateMachineEvent("win");
        }

        public void Dim()
        {
            _line.PostStateMachineEvent("dim");
        }

        public void Reset()
        {
            _line.PostStateMachineEvent("default");
        }
    }
}
