/*
 * Creates particle view models at given screen positions and keeps every created model in
 * ParticlesModels until DeleteAll disposes them and clears the list.
 */
using System.Collections.Generic;
using System.Threading;
using TelmeRia.Slot.Slot.Slot213.Models;
using Monosyne;
using Monosyne.Components;

namespace TelmeRia.Slot.Slot.Slot213.Controllers
{
	class Slot213RocksParticleController
	{
		private readonly IParticleBuilder _particleBuilder;
		private readonly int _correctStartRockPosition;
		public IList<ParticleViewModel> ParticlesModels { get; } = new List<ParticleViewModel>();

		public Slot213RocksParticleController(IParticleBuilder particleBuilder, int correctStartRockPosition)
		{
			_particleBuilder = particleBuilder;
			_correctStartRockPosition = correctStartRockPosition;
		}

		public IList<ParticleViewModel> CreateParticleViewModels(IList<Vector2D> positions, CancellationToken token, string particleResourcesPath)
		{
			var models = new List<ParticleViewModel>();
			foreach (var position in positions)
			{
				if (token.IsCancellationRequested)
					break;

				var model = new ParticleViewModel(_particleBuilder.Build(particleResourcesPath));
				// Each particle is shifted right by the configured offset. For example, position
				// (100, 50) with an offset of 20 becomes (120, 50).
				model.SetPosition(position + new Vector2D(_correctStartRockPosition, 0));
				models.Add(model);
				ParticlesModels.Add(model);
			}

			// On cancellation this call's models are disposed and the whole shared list is
			// cleared, not only this call's entries. The caller then gets an empty list.
			if (token.IsCancellationRequested)
			{
				foreach (var particleViewModel in models)
				{
					particleViewModel.Dispose();
				}
				ParticlesModels.Clear();
				models = new List<ParticleViewModel>();
			}

			return models;
		}

		public void DeleteAll()
		{
			foreach (var viewModel in ParticlesModels)
			{
				viewModel.Dispose();
			}

			ParticlesModels.Clear();
		}
	}
}
