/*
 * Animates flying items from their reel positions to their feature's flight target. Targets come
 * from Slot276FlightTargetsProvider, chosen by each item's FeatureId. Every move is linear and
 * lasts the configured FlightDuration. The returned task completes when the frame-pulse action
 * ends.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using TelmeRia.Shared.Slot.SlotCommon.Slot276;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot276.Progressive
{
    public class Slot276FlyingIconsController
    {
        private readonly IFramePulse _framePulse;
        private readonly ISlot276FlyingConfig _flyingConfig;
        private readonly Slot276FlightTargetsProvider _flightTargetsProvider;

        public Slot276FlyingIconsController(
            IFramePulse framePulse,
            ISlot276FlyingConfig flyingConfig,
            Slot276FlightTargetsProvider flightTargetsProvider)
        {
            _framePulse = framePulse;
            _flyingConfig = flyingConfig;
            _flightTargetsProvider = flightTargetsProvider;
        }

        public Task FlyAsync(IEnumerable<Slot276FlyingItemUiControl> flightIcons, CancellationToken token)
        {
            // ToList builds every move action at once, so each target is resolved before anything
            // starts. The ParallelInterval then runs all of the moves together, and its task ends
            // after the longest one.
            var lastActions = flightIcons.Select(icon =>
                new MoveToObjectV3(icon, _flightTargetsProvider.GetFlightTargetByFeatureId(icon.FeatureId))
                    .WithInterpolateFunction(Vector2D.LinearInterpolationDelegate)
                    .WithDuration(_flyingConfig.FlightDuration)
            ).ToList();
                
            return _framePulse.StartActionAsync(new ParallelInterval(lastActions), token);
        }

        /// <summary>
        /// This single-item overload is the one the progressive sequence uses, one icon at a time.
        /// It builds the same linear move with the configured duration as the batch overload.
        /// </summary>
        public Task FlyAsync(Slot276FlyingItemUiControl flightIcons, CancellationToken token)
        {
            return _framePulse.StartActionAsync(new MoveToObjectV3(flightIcons,
                    _flightTargetsProvider.GetFlightTargetByFeatureId(flightIcons.FeatureId))
                .WithInterpolateFunction(Vector2D.LinearInterpolationDelegate)
                .WithDuration(_flyingConfig.FlightDuration), token);
        }
    }
}
