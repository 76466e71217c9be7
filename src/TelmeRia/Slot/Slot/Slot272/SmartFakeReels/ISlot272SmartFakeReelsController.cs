/*
 * Declares fake reel control: engine desynchronization, a wait for spinning reels that takes no
 * token, and default or smart fake reel selection per mode.
 */
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot272.SmartFakeReels
{
	internal interface ISlot272SmartFakeReelsController
	{
		void DeSynchronizeEngines();
		Task WaitSpinningReelsAsync();
		void SetBaseGameDefaulFakeReels();
		void SetFreeSpinDefaulFakeReels();
		void SetBaseGameSmartFakeReels();
		void SetFreeSpinSmartFakeReels();
	}
}
