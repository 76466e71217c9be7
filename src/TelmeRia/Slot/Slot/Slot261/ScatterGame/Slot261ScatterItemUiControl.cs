/*
 * Wraps one scatter choice button. Its click event forwards straight to the button. The count
 * setters store the value and write it to the "fs_num" and "wild" texts. IsEnabled is the inverse
 * of the button's Disabled flag, and AnimAsync and Dimmed post "_up" and "dimmed" to the button's
 * state machine.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Behaviors;
using Monosyne.Scene.V3.Widgets;

namespace TelmeRia.Slot.Slot.Slot261.ScatterGame
{
    public class Slot261ScatterItemUiControl
    {
        private readonly AbstractButtonNode _item;

        private int _freeSpinCount;
        private int _wildCount;

        private readonly AbstractTextRendererNode _freeSpinCountText;
        private readonly AbstractTextRendererNode _wildCountText;

        public event Action Clicked
        {
            // Handlers are added to the button itself, so removing one needs the same delegate
            // instance.
            add => _item.Clicked += value;
            remove => _item.Clicked -= value;
        }

        public int FreeSpinCount
        {
            get => _freeSpinCount;
            set
            {
                _freeSpinCount = value;
                _freeSpinCountText.TextRenderer.Text = _freeSpinCount.ToString();
            }
        }

        public int WildCount
        {
            get => _wildCount;
            set
            {
                _wildCount = value;
                _wildCountText.TextRenderer.Text = _wildCount.ToString();
            }
        }

        public bool IsEnabled
        {
            get => !_item.Disabled;
            set => _item.Disabled = !value;
        }

        public int ItemIndex { get; }

        public Slot261ScatterItemUiControl(AbstractButtonNode item, int itemIndex)
        {
            _item = item;
            ItemIndex = itemIndex;

            // Both text nodes are looked up once here. The counts start at 0, and their texts are
            // untouched until the setters run.
            _wildCountText = _item.FindById<AbstractTextRendererNode>("wild");
            _freeSpinCountText = _item.FindById<AbstractTextRendererNode>("fs_num");
        }

        public Task AnimAsync(CancellationToken token)
        {
            _item.PostStateMachineEvent("_up");
            // The returned task tracks a fixed GameTimer wait of 100, not the state machine event
            // itself.
            return GameTimer.Wait(100, token: token);
        }

        public void Dimmed()
        {
            _item.PostStateMachineEvent("dimmed");
        }
    }
}
