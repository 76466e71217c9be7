/*
 * Builds the reel anticipator for this slot: each request returns a composite holding one
 * sound-accelerating anticipator. That anticipator wraps the sound-scene node with id
 * "anticipationStart" as a sound player, and the same wrapper is shared by every anticipator
 * created afterwards.
 */
namespace TelmeRia.Slot.Slot.Slot292.Anticipators
{
	using TelmeRia.Shared.Slot.Anticipation;
	using TelmeRia.Shared.Slot.Anticipation.ReelAnticipator;
	using TelmeRia.Slot.Scene;
	using Monosyne.Scene.V3;
	using ReelsEngine.V2ToV3Migration;
	using System;
	using System.Collections.Generic;
	using System.Threading;
	using System.Threading.Tasks;

	public class Slot292AnticipatorFactory : IReelAnticipatorFactory
	{
		private readonly Lazy<ISoundPlayerWrapper> _anticipationSound;
		public Slot292AnticipatorFactory(ISlotSceneProvider sceneProvider)
		{
			// The scene lookup runs on the first CreateAsync call, not in the constructor, and
			// only once.
			_anticipationSound = new Lazy<ISoundPlayerWrapper>(() =>
				sceneProvider.SoundScene
					.FindById<ControlNode>("anticipationStart")
					.ToSoundWrapper());
		}

		public Task<IReelAnticipator> CreateAsync(IReelAnticipationResult result, CancellationToken token)
		{
			// A cancelled token throws before anything is built.
			token.ThrowIfCancellationRequested();
			return Task.FromResult((IReelAnticipator) new CompositeReelAnticipator(
				 new List<IReelAnticipator>()
				 {
					 new AccelerateSoundReelAnticipator(_anticipationSound.Value),
				 }));
		}
	}
}
