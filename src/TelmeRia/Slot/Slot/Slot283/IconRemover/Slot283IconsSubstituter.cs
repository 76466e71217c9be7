/*
 * Replaces substitute icons on the active reel engine with an empty icon. RemoveIcons finds the
 * substitute positions in the current response and picks the engine through the engine index
 * provider. It then sets the entity at each of those positions to the first configured empty icon
 * and removes the entities tagged with the substitute marker.
 */
using TelmeRia.Core;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Core.ReelNetAPI;
using System.Linq;
namespace TelmeRia.Slot.Slot.Slot283.IconRemover
{
	public class Slot283IconsSubstituter
	{
		private readonly IMultiReelEngine _multiReelEngine;

		private readonly ISlot283EngineIndexDataProvider _engineIndexProvider;

		private readonly IResponseProvider<SpinResponse> _responseProvider;

		private readonly Slot283SubstituteConfig _substituteConfig;

		public Slot283IconsSubstituter(IMultiReelEngine multiReelEngine, ISlot283EngineIndexDataProvider engineIndexProvider, IResponseProvider<SpinResponse> responseProvider, Slot283SubstituteConfig substituteConfig)
		{
			_multiReelEngine = multiReelEngine;
			_engineIndexProvider = engineIndexProvider;
			_responseProvider = responseProvider;
			_substituteConfig = substituteConfig;
		}

		public void RemoveIcons()
		{
			// Only the first empty icon is used; First throws if the list is empty.
			int emptyIcon = _substituteConfig.EmptyIcons.First();
			var substituteIcons = _responseProvider.Current.FindIcons(_substituteConfig.SubstituteIcons);
			int engineIndex = _engineIndexProvider.GetEngineIndex();
			ReelEngine reelEngine = _multiReelEngine.ReelEngines[engineIndex];
			// Looked up once, before the loop, and reused for every entity it rewrites.
			Monosyne.Entities.Index componentIndex = reelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.DrawableIndex);
			foreach (var item in substituteIcons)
			{
				reelEngine.GetForceStopedEntity(item.Reel, item.Line).Set(componentIndex, emptyIcon);
			}
			// Runs after the loop, so the marked entities are removed only once every substitute
			// position has been rewritten.
			reelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
		}
	}
}
