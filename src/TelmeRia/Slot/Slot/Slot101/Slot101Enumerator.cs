using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Slot.Slot77;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot101
{
    internal class Slot101Enumerator : SymbolEnumerator, IIconEnumerator
    {
        private readonly List<int> _stackedIcons;
        private readonly StackedMap _stackedMap;
        private readonly Func<int, int> _correction;
        /// <summary>
        /// Per reel, the enumeration index after which stacked icons are replaced. It starts at 0,
        /// and it is set to uint.MaxValue once a non-stacked icon ends the run, which turns the
        /// check off.
        /// </summary>
        private readonly uint[] _overstack;
        private readonly IList<int> _mysteryIcons;

        public Slot101Enumerator(int reelCount,
            int lineCount,
            List<Symbol> symbols,
            Func<int, int> correctFunction,
            IList<int> mysteryIcons,
            Slot101Params slotParams,
            int[][] symbolReels = null)
            : base(reelCount, lineCount, symbols, correctFunction, symbolReels)
        {
            _stackedMap = new StackedMap(slotParams);
            _correction = correctFunction;
            _overstack = new uint[slotParams.ReelCount];
            _stackedIcons = slotParams.StackedIcons.Select(x => x.IconIndex).ToList();
            // A null list means no icon is treated as a mystery icon.
            _mysteryIcons = mysteryIcons ?? new List<int>();
        }

        public override int GetNext(int reel, uint index)
        {
            // A non-negative answer from the stacked map is returned as is; a negative one falls
            // through to the base enumerator.
            var result = _stackedMap.GetNext(reel, index);
            if (result >= 0)
                return result;

            var icon = base.GetNext(reel, index);
            if (_overstack[reel] < index)
            {
                if (_stackedIcons.Contains(icon))
                    return _correction(reel);

                _overstack[reel] = uint.MaxValue;
            }

            return icon;
        }

        public override void SetWinTapes(int reel, IEnumerable<int> tapes)
        {
            // Copied to a list so mystery ids can be replaced in place; the base and the stacked
            // map then both receive the replaced list.
            var winTapes = tapes.ToList();
            CheckForMysteryWilds(reel, winTapes);

            base.SetWinTapes(reel, winTapes);
            _stackedMap.SetWinTapes(reel, winTapes);
        }

        public override void SetMappedWinIndex(int reel, int line, uint enumerationId)
        {
            if (line == 0)
                _overstack[reel] = enumerationId;

            base.SetMappedWinIndex(reel, line, enumerationId);
            _stackedMap.SetMappedWinIndex(reel, line, enumerationId);
        }

        public override void SetInitialReels(List<List<int>> initialReels)
        {
            // Mutates the caller's reel lists in place before the base stores them.
            for (var r = 0; r < initialReels.Count; r++)
                CheckForMysteryWilds(r, initialReels[r]);

            base.SetInitialReels(initialReels);
        }

        private void CheckForMysteryWilds(int reel, IList<int> icons)
        {
            for (var i = 0; i < icons.Count; i++)
            {
                if (_mysteryIcons.Contains(icons[i]))
                    icons[i] = _correctFunction(reel);
            }
        }
    }
}
