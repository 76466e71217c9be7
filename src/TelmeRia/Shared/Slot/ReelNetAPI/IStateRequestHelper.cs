/*
 * Requests the state as a SpinResponse task and exposes a StateReceived event of the same type.
 */
using System;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Shared.Slot.ReelNetAPI
{
   
   public interface IStateRequestHelper
   {
	   event Action<SpinResponse> StateReceived;
		 
   	Task<SpinResponse> GetStateAsync();
   }
}
