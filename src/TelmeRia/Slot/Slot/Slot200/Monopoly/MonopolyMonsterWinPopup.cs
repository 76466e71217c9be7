/*
 * Quest prize popup that adds a "monster" node to the shared win popup; SetMonster posts an event
 * such as "monster_2" to that node, so it needs InitializeComponents to have found the node first.
 */
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot200.Monopoly
{
    [SlotResource("slot/popups/monopoly/popup_quest.object")]
    public class MonopolyMonsterWinPopup : MonopolyWinPopup
    {
        private AbstractNode _monster;

        public MonopolyMonsterWinPopup(ContainerNode node) : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            _monster = FindById<AbstractNode>("monster");
        }

        public void SetMonster(int id)
        {
            _monster.PostStateMachineEvent("monster_" + id);
        }
    }
}
