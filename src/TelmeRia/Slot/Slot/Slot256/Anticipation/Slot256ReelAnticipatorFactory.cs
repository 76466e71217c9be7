/*
 * Builds the anticipator for one reel result. It combines a scatter overlay, acceleration sounds
 * and reel speed-up into one composite anticipator. The parts added depend on whether the
 * anticipated icons include scatter ids or cash ids. The overlay container and the special sound
 * node are looked up in the scenes lazily, once each, and then reused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.Anticipation.Config;
using TelmeRia.Shared.Slot.Anticipation.ReelAnticipator;
using TelmeRia.Slot.Scene;
using Monosyne;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot256.Anticipation;

public class Slot256ReelAnticipatorFactory : IReelAnticipatorFactory
{
	private readonly SlotUiControlFactory _controlFactory;

	private readonly IReelEngine _reelEngine;

	private readonly IReelSoundModel _soundModel;

	private readonly IList<int> _scatterIconIds;

	private readonly IList<int> _cashIconIds;

	private readonly IAnticipationConfig _config;

	private readonly ISlotSceneProvider _sceneProvider;

	/// <summary>
	/// The scene lookup is deferred until first use, so building the factory does not need the
	/// scenes to be loaded yet.
	/// </summary>
	private readonly Lazy<ContainerNode> _anticipationContainer;

	private readonly Lazy<ISoundPlayerWrapper> _specialSoundContainer;

	public Slot256ReelAnticipatorFactory(SlotUiControlFactory controlFactory, IReelEngine reelEngine, IReelSoundModel soundModel, IList<int> scatterIconIds, IList<int> cashIconIds, IAnticipationConfig config, ISlotSceneProvider sceneProvider)
	{
		_controlFactory = controlFactory;
		_reelEngine = reelEngine;
		_soundModel = soundModel;
		_scatterIconIds = scatterIconIds;
		_cashIconIds = cashIconIds;
		_config = config;
		_sceneProvider = sceneProvider;
		_anticipationContainer = new Lazy<ContainerNode>(() => _sceneProvider.SlotScene.FindById<ContainerNode>("anticipators"));
		_specialSoundContainer = new Lazy<ISoundPlayerWrapper>(() => _sceneProvider.SoundScene.FindById<ControlNode>("anticipationStart_4").ToSoundWrapper());
	}

	public async Task<IReelAnticipator> CreateAsync(IReelAnticipationResult result, CancellationToken token)
	{
		// Stops before any control is created when the token is already cancelled.
		token.ThrowIfCancellationRequested();
		List<IReelAnticipator> anticipators = new List<IReelAnticipator>();
		if (_scatterIconIds.Intersect(result.AnticipatedIcons).Any())
		{
			Slot256ScatterAnticipator slot256ScatterAnticipator = await _controlFactory.CreateAndInitializeAsync<Slot256ScatterAnticipator>(token);
			ContainerNode anticipationContainer = _anticipationContainer.Value;
			anticipationContainer.AddChild(slot256ScatterAnticipator);
			// The overlay's x position is the symbol width times the reel index. For example, reel
			// 3 with 200-wide symbols puts it at x = 600, and y stays at 0.
			slot256ScatterAnticipator.TransformModel.Position = new Vector2D(_reelEngine.ReelConfig.SymbolSize.X * result.ReelIndex, 0f);
			anticipators.Add(new DisposeReelAnticipator<Slot256ScatterAnticipator>(anticipationContainer, slot256ScatterAnticipator));
			anticipators.Add(new AccelerateSoundReelAnticipator(_soundModel.GetReelAccelerationSound()));
		}
		// This check is separate from the scatter check. A result holding both scatter and cash
		// icons gets two sound anticipators.
		if (_cashIconIds.HasIntersection(result.AnticipatedIcons))
		{
			// Reel 4 plays the scene sound "anticipationStart_4". Any other reel plays the model's
			// standard acceleration sound.
			ISoundPlayerWrapper soundPlayerWrapper = ((result.ReelIndex == 4) ? _specialSoundContainer.Value : _soundModel.GetReelAccelerationSound());
			anticipators.Add(new AccelerateSoundReelAnticipator(soundPlayerWrapper));
		}
		// The speed-up is added for every result, even one that matches neither the scatter ids
		// nor the cash ids.
		anticipators.Add(new Slot256ReelAccelerateAnticipator(_reelEngine, result.ReelIndex, _config));
		return new CompositeReelAnticipator(anticipators);
	}
}
