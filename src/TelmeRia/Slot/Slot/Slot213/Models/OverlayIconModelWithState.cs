/*
 * Overlay icon that also stores an integer state, so that callers can tell when the state really
 * changes.
 */
using TelmeRia.Slot.Slot.Slot199.Models;
using Monosyne;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot213.Models
{
	class OverlayIconModelWithState : OverlayIconModel
	{
		#region Properties

		public int State { get; private set; }

		#endregion


		#region Constructors

		public OverlayIconModelWithState(AbstractNode gameComponent, Rectangle bounds, Vector2D symbolSize, IconPositionsModel positionsModel, int state) : base(gameComponent, bounds, symbolSize, positionsModel)
		{
			State = state;
		}

		#endregion


		#region Public methods

		/// <summary>
		/// Returns false and leaves State unchanged when the value is the same. The overlay
		/// controller uses the true result to choose which icons to animate.
		/// </summary>
		public bool TryChangeState(int state)
		{
			if (State == state)
				return false;

			State = state;
			return true;
		}

		#endregion
	}
}
