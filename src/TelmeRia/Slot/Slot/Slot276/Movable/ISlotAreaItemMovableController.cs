/*
 * Declares a disposable store of items keyed by Vector2D positions. It supports adding, looking
 * up, listing and removing items, and an awaitable move of an item between two positions.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot276.Movable
{
	public interface ISlotAreaItemMovableController<TItem> : IDisposable
	{
		void AddItem(TItem icon, Vector2D position);
		void TryGetItem(Vector2D position, out TItem item);
		List<TItem> GetItems();
		bool IsExists(Vector2D position);

		/// <summary>
		/// interpolateFunction maps source, target and a float to a Vector2D, and duration comes
		/// last, after the token.
		/// </summary>
		Task MoveAsync(Vector2D source, Vector2D target, Func<Vector2D, Vector2D, float, Vector2D> interpolateFunction, CancellationToken token, int duration);

		void RemoveItem(Vector2D position);
		void RemoveItems();
		IList<Vector2D> ExistingPositions { get; }
	}
}
