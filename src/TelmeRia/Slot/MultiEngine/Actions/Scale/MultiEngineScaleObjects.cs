using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using TelmeRia.Shared.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.MultiEngine.Actions.Scale
{
    /// <summary>
    /// The objects a multi-engine slot pulses to show its wins: each engine's holder of animated
    /// icons (its resource convention's AnimIconHolderName with the engine index), made to scale
    /// about its origin moved by the shift given for it; the holder stays where it is.
    /// </summary>
    internal static class MultiEngineScaleObjects
    {
        public static ReadOnlyCollection<GameComponent> Find(MachineEnvironment environment, MultiEngineSlotParams slotParams, int engineCount,
                                                             Func<GameComponent, int, Vector2D> getOriginShift)
        {
            var holders = new List<GameComponent>();
            for (var i = 0; i < engineCount; i++)
            {
                var holder = environment.SlotScene.FindById<GameComponent>(string.Format(slotParams.Params[i].ResourceConvention.AnimIconHolderName, i));
                var transform = holder?.GetTransformModel();
                if (transform != null)
                {
                    var shift = getOriginShift(holder, i);
                    transform.Origin += shift;
                    transform.Position += shift;
                }
                holders.Add(holder);
            }
            return holders.AsReadOnly();
        }
    }
}
