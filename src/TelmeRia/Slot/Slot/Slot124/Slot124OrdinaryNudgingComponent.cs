using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon;
using ReelEngine = TelmeRia.Core.ReelEngine;

namespace TelmeRia.Slot.Slot.Slot124
{
    /// <summary>
    /// After the reels stop, nudges every reel that a stack of nudging icons covers only in part
    /// and that a win line passes through, until the stack fills the reel; holds the awaiter until
    /// the nudged reels have stopped and the after-moving actions are done.
    /// </summary>
    public class Slot124OrdinaryNudgingComponent : SlotComponent, IRunnerComponent
    {
        private readonly IIconOperationsComponent _iconOperationsComponent;
        private readonly ISlotActionsHelper _slotActionsHelper;
        private readonly IList<int> _nudgingIcons;
        private Awaiter<bool> _awaiter;

        protected virtual ReelEngine ReelEngine => MachineEnvironment.ReelEngine;
        protected virtual List<List<int>> ViewReels => CurrentResponse.ViewReels;
        protected virtual List<Line> WinLines => CurrentResponse.WinLines;

        public Slot124OrdinaryNudgingComponent(IIconOperationsComponent iconOperationsComponent,
            ISlotActionsHelper slotActionsHelper, IList<int> nudgingIcons)
        {
            _iconOperationsComponent = iconOperationsComponent;
            _slotActionsHelper = slotActionsHelper;
            _nudgingIcons = nudgingIcons;
        }

        public override void Initialize()
        {
            base.Initialize();
            _iconOperationsComponent.Initialize(MachineEnvironment);
            _slotActionsHelper.Initialize(MachineEnvironment.GameScene, MachineEnvironment.SoundsScene);
        }

        public override void Unload(LoadContext context)
        {
            // A held awaiter is released so a waiting runner does not hang.
            _awaiter?.Release();
            _awaiter = null;
            _iconOperationsComponent.Deinitialize();
            _slotActionsHelper.Deinitialize();
            base.Unload(context);
        }

        public void Run(Awaiter<bool> awaiter)
        {
            var nudgingItems = FindNudgingItems();
            if (nudgingItems.Count == 0)
            {
                return;
            }

            _awaiter = awaiter;
            _awaiter.AddRef();
            var beforeMoving = _slotActionsHelper.ExecuteActionsBeforeReelsMovingAsync(nudgingItems.Select(item => item.Reel).ToList());
            _iconOperationsComponent.SubscribeCorrectAction(nudgingItems);
            _iconOperationsComponent.SubscribeSlotStopAction(_awaiter, nudgingItems, beforeMoving, OnReelsNudgedAsync);
            _iconOperationsComponent.StartMovingProcess(nudgingItems);
        }

        /// <summary>
        /// The nudged reels now show the nudging icon in every row, so the view reels are set to
        /// match before the after-moving actions run.
        /// </summary>
        protected virtual async Task OnReelsNudgedAsync(Awaiter<bool> awaiter, IEnumerable<Slot124NudgingData> nudgingItems)
        {
            var viewReels = ViewReels;
            foreach (var item in nudgingItems)
            {
                for (var row = 0; row < viewReels[item.Reel].Count; row++)
                {
                    viewReels[item.Reel][row] = item.IconIndex;
                }
            }

            try
            {
                await _slotActionsHelper.ExecuteActionsAfterReelsMovingAsync(nudgingItems.Select(item => item.Reel).ToList());
            }
            finally
            {
                if (_awaiter == awaiter)
                {
                    _awaiter = null;
                    awaiter.Release();
                }
            }
        }

        /// <summary>
        /// A reel is nudged when some of its rows, but not all, hold nudging icons. The distance
        /// is the number of uncovered rows; a stack that touches the bottom row nudges the other
        /// way, so a 3-row reel with one icon in its last row gives -2.
        /// </summary>
        private List<Slot124NudgingData> FindNudgingItems()
        {
            var nudgingItems = new List<Slot124NudgingData>();
            var viewReels = ViewReels;
            var winLines = WinLines ?? new List<Line>();
            var reelCount = ReelEngine.ReelConfig.ReelCount;
            for (var reel = 0; reel < reelCount; reel++)
            {
                var icons = viewReels[reel];
                var nudgingRows = icons.Count(icon => _nudgingIcons.Contains(icon));
                if (nudgingRows == 0 || nudgingRows == icons.Count || !IsOnWinLine(winLines, reel, reelCount))
                {
                    continue;
                }

                var direction = icons.Count - nudgingRows;
                nudgingItems.Add(new Slot124NudgingData
                {
                    Reel = reel,
                    Direction = _nudgingIcons.Contains(icons[icons.Count - 1]) ? -direction : direction,
                    IconIndex = icons.First(icon => _nudgingIcons.Contains(icon))
                });
            }

            return nudgingItems;
        }

        /// <summary>
        /// Icon indexes of a win line are flat, so the reel is idx % reelCount (as the expanding
        /// wilds count a reel).
        /// </summary>
        private static bool IsOnWinLine(List<Line> winLines, int reel, int reelCount)
        {
            return winLines.Any(line => line.IconsIndexes != null && line.IconsIndexes.Any(idx => idx % reelCount == reel));
        }
    }
}
