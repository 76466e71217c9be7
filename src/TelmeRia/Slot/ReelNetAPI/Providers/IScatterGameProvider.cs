/*
 * Provider that yields a ScatterResponse and can also convert a T into one.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.ReelNetAPI.Providers
{
   public interface IScatterGameProvider<T> : IProvider<T, ScatterResponse>
   {
      ScatterResponse ConvertObject(T obj);
   }
}
