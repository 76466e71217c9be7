/*
 * Sets up a five-reel, three-row slot: shared constants, helpers that pick reels by icon content,
 * a jackpot component and the slot parameters. The parameters class builds its view size and its
 * single graphics parameter set from the constants, and maps one always-active engine over the
 * whole grid. The jackpot component restarts its animations on base-class notifications for bonus
 * end and free-spin start, and treats counters as stopped while a response carries any feature.
 */
using TelmeRia.Core.BaseGame.SceneFactory;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.Slot.Slot125.Jackpot;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Monosyne;
using Slots.Common.Utils;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot196
{
    internal static class Slot196Constants
    {
        public const int ReelCount = 5;
        public const int LineCount = 3;
        public const int WinLinesCount = 50;
        public const int RegularEngineIndex = 0;

        public const int BonusIconId = 0;
        public const int ScatterIconId = 1;
        public static readonly IList<int> JackpotProgressiveIds = new[] { 0, 1, 2, 3 };
        public static readonly IList<int> AnticipationIcons = new[] { BonusIconId, ScatterIconId };
    }

    internal static class Slot196Helper
    {
        /// <summary>
        /// Returns the indices of the view reels whose icon column passes the predicate, in
        /// ascending order. An empty view gives an empty list.
        /// </summary>
        private static List<int> GetWildReels(Core.ReelNetAPI.SpinResponse current, System.Func<IEnumerable<int>, bool> comparer)
        {
            var reels = new List<int>();
            var viewReels = current.ViewReels;
            for (int i = 0; i < viewReels.Count; i++)
            {
                if (comparer(viewReels[i]))
                {
                    reels.Add(i);
                }
            }
            return reels;
        }

        public static List<int> GetFastCashReels(Core.ReelNetAPI.SpinResponse current, int iconId)
        {
            // A reel qualifies only when every one of its cells holds the icon. Enumerable.All is
            // true for an empty sequence, so an empty column would also qualify.
            return GetWildReels(current, x => System.Linq.Enumerable.All(x, y => y == iconId));
        }

        public static List<int> GetRandomWildReels(Core.ReelNetAPI.SpinResponse current, int iconId)
        {
            // A reel qualifies when at least one cell holds the icon. For example, the column {3,
            // 7, iconId} matches here but not in GetFastCashReels.
            return GetWildReels(current, x => System.Linq.Enumerable.Any(x, y => y == iconId));
        }
    }

    internal class Slot196JackpotComponent : Slot125JackpotComponent
    {
        public Slot196JackpotComponent(IList<int> jackpotProgressiveIds, IJackpotConfig slotConfig) : base(jackpotProgressiveIds, slotConfig)
        {
        }

        /// <summary>
        /// The body is empty, so no free-spin buttons are set up for this slot.
        /// </summary>
        protected override void InitializeFreeSpinsButtons()
        {
        }

        public override void Handle(TelmeRia.Shared.Slot.Events.SlotEvents.BonusFinished e)
        {
            // When a bonus ends, animations restart. Counters stay stopped if the Stop state's
            // current response still carries a feature.
            StartJackpotsAnimations(IsNeedToStopCounters(GameStateMachine.Stop.CurrentResponse));
        }

        protected override void OnFreeSpinsStarted(int count)
        {
            // Each previous value is aligned to its current value before animating, so the
            // animation starts from the present amount.
            JackpotItems.ForEach(x => { x.PrevValue = x.CurValue; });
            InitialFreeSpinsCount = count;
            // Passes true, the same answer IsNeedToStopCounters gives during a feature.
            StartJackpotsAnimations(true);
        }

        protected override bool IsNeedToStopCounters(Core.ReelNetAPI.SpinResponse current)
        {
            // True for any feature: a bonus, a scatter, a non-empty free-spin list or a positive
            // respin count.
            return current.IsBonus || current.IsScatter || current.FreeSpins.Count > 0 || current.ReSpinCount > 0;
        }

        protected override Slots.Common.ShiftedCounter.CellPropsProvider GetCellPropsProvider()
        {
            // Applies a default kerning of 0.8 on top of the base cell settings.
            return base.GetCellPropsProvider().WithDefaultKerning(0.8f);
        }
    }

    internal class Slot196SlotParams : MultiEngineSlotParams
    {
        protected override Size ViewReelsSize
        {
            get { return new Size(Slot196Constants.ReelCount, Slot196Constants.LineCount); }
        }

        public Slot196SlotParams() : base(-1, -1)
        {
            FooterType = FooterType.Complex;
            SceneVersion = ContentSystem.Scenes.SceneVersion.V3;
        }

        protected override void DefineSlotParams()
        {
            // Registers one parameter set. Note the argument order: line count (3) comes first,
            // then reel count (5).
            Params.Add(GetSlotParams(Slot196Constants.LineCount, Slot196Constants.ReelCount));
        }

        private DefaultGraphicsSlotParams GetSlotParams(int lineCount, int reelCount)
        {
            return new DefaultGraphicsSlotParams()
            {
                LineCount = lineCount,
                ReelCount = reelCount,
                ResourceConvention = new MultiEngineResourceNameConvention(),
                SceneVersion = this.SceneVersion
            };
        }

        protected override void DefineMapReels()
        {
            // The literals 5, 3 and 50 repeat ReelCount, LineCount and WinLinesCount, so editing
            // those constants does not change this mapping.
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 3), ViewReelsSize, new WinLinesMapping(1, 50), new AlwaysActiveEngineDetector()));
        }
    }
}
