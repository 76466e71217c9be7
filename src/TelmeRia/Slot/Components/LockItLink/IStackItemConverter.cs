/*
 * Converts a LockItLinkStackItem into a T; covariant in T.
 */
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Components.LockItLink
{
   public interface IStackItemConverter<out T>
   {
      T Convert(LockItLinkStackItem source);
   }
}
