using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace TelmeRia.Slot.Slot.Slot236.Scatter
{
    /// <summary>
    /// One item of the scatter bonus: its index, its button and the prize shown on it ("value" text); it
    /// plays "win" when picked, "dim" when revealed unpicked and "default" for a new stage.
    /// </summary>
    public class Slot236ScatterBonusPickItem
    {
        private int _value;

        public int Index { get; }

        public ButtonNode Button { get; }

        public int Value
        {
            get => _value;
            set
            {
                _value = value;
                Button.FindById<AbstractNode>("value").ChangeText(value);
            }
        }

        public Slot236ScatterBonusPickItem(int index, ButtonNode button)
        {
            Index = index;
            Button = button;
        }

        public Task WinAsync() => Button.PostStateMachineEventAsync("win");

        public Task DimAsync() => Button.PostStateMachineEventAsync("dim");

        public Task ResetAsync() => Button.PostStateMachineEventAsync("default");
    }
}
