/*
 * Resolves, per feature id, the scene node that a flying item travels to. All targets sit under
 * one shared holder node, and both the holder and each target are looked up lazily. The scene is
 * only searched the first time a given target is requested.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Slot.Scene;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot276.Progressive
{
    public class Slot276FlightTargetsProvider
    {
        private readonly Dictionary<int, Lazy<AbstractNode>> _flightTargetByFeatureId = new Dictionary<int, Lazy<AbstractNode>>();

        public Slot276FlightTargetsProvider(
            List<int> featuresId,
            ISlotSceneProvider sceneProvider)
        {
            var flightTargetHolders = new Lazy<AbstractNode>(() =>
                sceneProvider.SlotScene.FindById<AbstractNode>("flight_target_holders"));

            foreach (var id in featuresId)
            {
                // The foreach variable is a fresh variable on each pass, so each lambda keeps its
                // own id. A duplicate id in featuresId overwrites the earlier entry, and an id
                // that was never registered makes the dictionary indexer in
                // GetFlightTargetByFeatureId throw KeyNotFoundException.
                _flightTargetByFeatureId[id] = new Lazy<AbstractNode>(
                    () => flightTargetHolders.Value.FindById<AbstractNode>($"flight_{id}"));
            }
        }

        public AbstractNode GetFlightTargetByFeatureId(int id)
			{
				return _flightTargetByFeatureId[id].Value;
			}
    }
}
