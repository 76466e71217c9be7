/*
 * Wraps one particle component and keeps Position in step with its transform. It turns state
 * machine events into waitable actions and disposes the component.
 */
using System;
using TelmeRia.Slot.Slot.Slot199;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot213.Models
{
	class ParticleViewModel : IActionStateProvider, IDisposable
	{
		#region Properties

		public GameComponent Particle { get; }
		public Vector2D Position { get; private set; }

		#endregion


		#region Constructors

		public ParticleViewModel(GameComponent particle)
		{
			Particle = particle;
			// Position starts from the component's current transform, so it is valid before
			// SetPosition is ever called.
			Position = Particle.GetTransformModel().Position;
		}

		#endregion


		#region Public methods

		public void SetPosition(Vector2D position)
		{
			Position = position;
			Particle.GetTransformModel().Position = position;
		}

		public AbstractIntervalAction GetActionByState(string state)
		{
			// The returned action posts the event and waits, so it can be sequenced with other
			// actions.
			return Particle.PostStateMachineEventAndWait(state);
		}

		public void Dispose()
		{
			Particle.Dispose();
		}

		#endregion
	}
}
