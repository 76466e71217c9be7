/*
 * Passes wild-reel settings on to the icon enumerators of the reel engines. Only enumerators from
 * index 1 onward are touched; index 0 is left alone.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using ReelsEngine;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot119.FreeSpins
{
    public class Slot119SmartFakeReelsProvider {
        public Slot119SmartFakeReelsProvider(IList<IIconEnumerator> multiIconEnumerators) {
            // The as cast adds one entry per given enumerator, so list positions follow the input
            // order.
            multiIconEnumerators.ForEach(x => _iconEnumerators.Add(x as Slot119IconEnumerator));
        }

        public virtual void InitSmartFakeReels(SpinResponse current) {
            // Called on game start so the wild reels match the count the response implies.
            EnableWildReels(Slot119Helper.GetWildReelsCount(current));
        }

        public void EnableWildReels(int count) {
            for (int i = 1; i < _iconEnumerators.Count; i++) {
                _iconEnumerators[i].EnableWildReels(count);
            }
        }

        public void DisableAllWildReels() {
            for (int i = 1; i < _iconEnumerators.Count; i++) {
                _iconEnumerators[i].DisableAllWildReels();
            }
        }

        private readonly List<Slot119IconEnumerator> _iconEnumerators = new List<Slot119IconEnumerator>();
    }
}
