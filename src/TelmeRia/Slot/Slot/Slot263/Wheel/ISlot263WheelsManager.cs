/*
 * Wheel manager: initialization, idle, free spin and base rotation modes, awaitable rotations and
 * sector change, free spin hooks, and a parameterless RotationFinished event.
 */
using System;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot263.Wheel
{
    public interface ISlot263WheelsManager
    {
        event Action RotationFinished;
        
        void Initialize();

        void StartIdleRotating();
        void StartFreeSpinsRotating();
        void StartBaseGameRotating();
        
        Task RotateBaseAsync();
        
        Task RotateFreeSpinsAsync();
        
        Task ShowSectorChangeAsync();

        void HideRotationAnimation();
        
        void OnFreeSpinsStart();
        
        void OnFreeSpinsRestore();
    }
}
