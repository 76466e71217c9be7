/*
 * Start-of-free-spins popup that shows which hunters are active and changes the free-spins counter
 * from a starting to a final value. The owner sets the starting count, hunter states and both
 * counts after creation. Scene events on the counter node then drive the change: "change" shows
 * the final count, and "update" plays the win state on character 0 when the two counts differ.
 */
using System.Collections.Generic;
using ZALVETIA.Common.UI.UserInterface.Popups.FreeSpins.Start.V3;
using TelmeRia.Shared;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot235.Characters
{
    internal class Slot235StartAdventurePopup : StartFreeSpinsPopup
    {
        /// <summary>
        /// Character nodes matched by the pattern character_{0}; UpdateHuntersActivity indexes them
        /// by hero id, so the scene needs one node for each hero id.
        /// </summary>
        private IList<AbstractNode> _hunters;
        private ControlNode _counter;

        private int _originalCount;
        private int _updatedCount;

        public Slot235StartAdventurePopup(ContainerNode node) : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _counter = _sceneObject.FindById<ControlNode>("counter");
            _counter.EventFilters.Add(new EventFilterByEventName("change", UpdateCount));
            _counter.EventFilters.Add(new EventFilterByEventName("update", OnSceneReady));
            _hunters = _sceneObject.FindAllByPattern<AbstractNode>("character_{0}");
        }

        public void SetCountValues(int originalCount, int updatedCount)
        {
            // Both counts are stored for the later scene events, and their difference decides
            // whether character 0 plays its win state.
            _originalCount = originalCount;
            _updatedCount = updatedCount;
            ShowDefaultState();
        }

        public void UpdateHuntersActivity(IList<Hunter> hunters)
        {
            foreach (var hunter in hunters)
            {
                // Each hunter's node is switched to "on" or "off" according to its activity.
                _hunters[hunter.HeroId].PostStateMachineEvent(hunter.IsActive ? "on" : "off");
            }
        }

        private void OnSceneReady()
        {
            if (_originalCount != _updatedCount)
            {
                _hunters[0].PostStateMachineEvent("win");
            }
        }

        private void UpdateCount()
        {
            SetFreeSpinsCount(_updatedCount);
        }
    }
}
