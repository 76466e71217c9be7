/*
 * Shows a progress count on a row of scene items matched by the "item_{0}" pattern, and switches
 * the container between its "show" and "dimmed" states.
 */
using System.Linq;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot261.SpinProgress
{
    public class Slot261SpinProgressUiControl
    {
        private readonly ControlNode _container;
        private readonly System.Collections.Generic.IList<ControlNode> _items;

        private int _progress;
        public int Progress
        {
            get => _progress;
            set { _progress = value; UpdateProgress(); }
        }

        public Slot261SpinProgressUiControl(ControlNode container)
        {
            _container = container;
            _items = container.FindAllByPattern("item_{0}").Cast<ControlNode>().ToList();
        }
        
        /// <summary>
        /// Items with an index below the progress get "win" and the rest get "default". With 4
        /// items and progress 2, items 0 and 1 show win and items 2 and 3 show default; a progress
        /// above the item count marks them all.
        /// </summary>
        private void UpdateProgress()
        {
            for (int i = 0; i < _items.Count; i++)
                _items[i].PostStateMachineEvent(i < _progress ? "win" : "default");
        }
        
        public void SetEnabled(bool isEnabled)
        {
            _container.PostStateMachineEvent(isEnabled ? "show" : "dimmed");
        }
    }
}
