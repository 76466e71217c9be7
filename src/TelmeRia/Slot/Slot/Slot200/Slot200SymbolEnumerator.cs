/*
 * Replaces out-of-range ids in the initial reels, changing the list in place, before passing it to
 * the base enumerator. Any id below 2 or above 12 becomes a random id from 2 to 11, since Next(10)
 * returns 0 to 9 and 2 is added.
 */
using System;
using System.Collections.Generic;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot200 {
	public class Slot200SymbolEnumerator : SymbolEnumerator {
		private const int MinIconId = 2;
		
		private const int MaxIconId = 12;
		
		public Slot200SymbolEnumerator(int reelCount, int lineCount, List<Symbol> symbols, Func<int, int> correctFunction,
			int[][] symbolReels = null) : base(reelCount, lineCount, symbols, correctFunction, symbolReels) {
		}

		public override void SetInitialReels(List<List<int>> initialReels) {
			Random random = new Random();
			for (int i = 0; i < initialReels.Count; i++) {
				for (int j = 0; j < initialReels[i].Count; j++) {
					if (initialReels[i][j] < MinIconId || initialReels[i][j] > MaxIconId) {
						initialReels[i][j] = MinIconId + random.Next(10);
					}
				}
			}
			base.SetInitialReels(initialReels);
		}
	}
}
