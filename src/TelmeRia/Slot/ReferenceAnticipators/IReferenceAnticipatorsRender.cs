/*
 * Holds a list of reference anticipators alongside a game component.
 */
using System.Collections.Generic;
using TelmeRia.Slot.ReferenceAnticipators;
using Monosyne.Components;

namespace TelmeRia.Slot.ReferenceAnticipators
{
   public interface IReferenceAnticipatorsRender
   {
      List<ReferenceAnticipator> Anticipators { get; }

      GameComponent GameComponent { get; }
   }
}
