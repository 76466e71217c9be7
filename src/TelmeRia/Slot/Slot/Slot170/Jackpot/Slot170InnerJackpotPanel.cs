/*
 * Shows the jackpot values in the scene's "jackpot" container and keeps a second list of "social"
 * jackpot items beside them. For each jackpot name it looks up the matching child and stores that
 * child's "JP_txt" node as the jackpot's display object. After base initialization it collects the
 * containers that match the "jackpot_{0}" pattern with a count of 8. Callers then dim or restore
 * those items through a per-index predicate, or wrap one item as a Slot166JackpotItem.
 */
namespace TelmeRia.Slot.Slot.Slot170.Jackpot
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using TelmeRia.Slot.Components.InnerJackpot;
    using TelmeRia.Slot.Slot.Slot166.Jackpot;
    using Monosyne.Components;
    using Monosyne.Ext;
    using Monosyne.Scene.V3;
    using ReelsEngine.V2ToV3Migration;
    using Slots.Common.Utils;
    using SlotsMachinesUtils = TelmeRia.Shared.Utils;

    public class Slot170InnerJackpotPanel : InnerJackpotPanel,
        ISocialJackpotPanel
    {
        private const string JackpotContainerName = "jackpot";
        private const string JackpotTextName = "JP_txt";
        private readonly ContainerNode _jackpotHolder;
        private readonly List<ContainerNode> _socialJackpotItems = new List<ContainerNode>();

        public Slot170InnerJackpotPanel(GameComponent scene,
            CancellationTokenSource cancellationTokenSource,
            int jackpotCount, List<string> jackpotNames)
            : base(scene, cancellationTokenSource, jackpotCount, jackpotNames)
        {
            _jackpotHolder = scene.FindById<ContainerNode>(JackpotContainerName);
        }

        protected override void FillJackpotObjects()
        {
            for (var index = 0; index < _jackpotNames.Count; index++)
            {
                var jackpotName = _jackpotNames[index];
                var holder = _jackpotHolder.FindById(jackpotName);
                // A missing holder leaves null in that slot rather than throwing, so a name absent
                // from the scene yields an empty jackpot object.
                _jackpotObjects[index] = holder?.FindById(JackpotTextName);
            }
        }

        public override void Initialize()
        {
            base.Initialize();

            const string name = "jackpot_{0}";
            const int count = 8;
            // These items are collected only after base.Initialize has run. Their list positions
            // are the indexes that SetSocialJackpotPanelDimmedState passes to its predicate.
            _socialJackpotItems.AddRange(SlotsMachinesUtils.FindAllByPattern<ContainerNode>(_jackpotHolder, name, count));
        }

        public void SetSocialJackpotPanelDimmedState(Func<int, bool> func, string state)
        {
            _socialJackpotItems.ForEach(
                (i, index) =>
                {
                    // The index is the item's position in the list. When the predicate returns
                    // false, "dimmed" is posted whatever state was requested. For example, if
                    // func(2) is false, item 2 gets "dimmed".
                    var dimmedState = func(index) ? state : "dimmed";
                    i.PostStateMachineEvent(dimmedState);
                });
        }

        public Slot166JackpotItem GetSocialJackpotItem(int i)
        {
            // ElementAtOrDefault gives null for an out-of-range index, so a bad index returns null
            // instead of throwing.
            var item = _socialJackpotItems.ElementAtOrDefault(i);
            if (item != null)
            {
                return new Slot166JackpotItem(item, i);
            }

            return null;
        }
    }
}
