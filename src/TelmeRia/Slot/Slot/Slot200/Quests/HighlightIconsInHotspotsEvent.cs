/*
 * Holds a read-only list of icon ids as the payload of a highlight event.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot200.Quests {
	public class HighlightIconsInHotspotsEvent {
		public HighlightIconsInHotspotsEvent(IReadOnlyList<int> iconIds) {
			IcondIds = iconIds;
		}
		public IReadOnlyList<int> IcondIds { get; }
	}
}
