/*
 * Message carrying the deleted rock positions as a Vector2D list, stored as given.
 */
using System.Collections.Generic;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot213.Events
{
	class RocksDeletedEvent
	{
		public IList<Vector2D> DeletedPositions { get; }

		public RocksDeletedEvent(IList<Vector2D> deletedPositions)
		{
			DeletedPositions = deletedPositions;
		}
	}
}
