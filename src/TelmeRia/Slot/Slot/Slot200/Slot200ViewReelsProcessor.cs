/*
 * Keeps a copy of a response's view reels and can rewrite a response so that only newly landed
 * wilds remain. SaveOriginalViewReels copies each reel list, so later in-place edits by
 * LeaveOnlyNewWilds do not reach the saved copy; GetOriginalViewReels returns null until it has
 * run.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot200 {
	public class Slot200ViewReelsProcessor : ISlot200ViewReelsProcessor {
		private List<List<int>> _originalReels;

		public void SaveOriginalViewReels(SpinResponse response) {
			_originalReels = response.ViewReels.Select(x => new List<int>(x.ToArray())).ToList();
		}

		public List<List<int>> GetOriginalViewReels() {
			return _originalReels;
		}

		public void LeaveOnlyNewWilds(SpinResponse response, SpinResponse previousResponse) {
			List<List<int>> viewReels = response.ViewReels;
			for (int reel = 0; reel < viewReels.Count; reel++) {
				for (int line = 0; line < viewReels[reel].Count; line++) {
					// Cells that are not icon 2, or that were already 2 in the previous response,
					// become 20.
					if (viewReels[reel][line] != 2) {
						viewReels[reel][line] = 20;
					} else if (previousResponse.ViewReels[reel][line] == 2) {
						viewReels[reel][line] = 20;
					}
				}
			}
		}
	}
}
