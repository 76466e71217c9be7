/*
 * Finds the scene node with id free_spins_bg and posts sound or stop_sound state-machine events to
 * it, which start or stop the free-spin background sound.
 */
using System;
using TelmeRia.Slot.Scene;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot276.FreeSpins;

internal class Slot276FreeSpinBgSoundProvider
{
    /// <summary>
    /// Lazy runs the scene search once, on the first Play or Stop call, and then reuses the node it
    /// found.
    /// </summary>
    private readonly Lazy<AbstractNode> _soundHolder; 

    public Slot276FreeSpinBgSoundProvider(ISlotSceneProvider slotSceneProvider)
    {
        _soundHolder = new Lazy<AbstractNode>(() 
            => slotSceneProvider.SlotScene.FindById<AbstractNode>("free_spins_bg"));
    }
    
    public void PlayFSSoundBg() => ((GameComponent)_soundHolder.Value).PostStateMachineEvent("sound");
    public void StopFSSoundBg() => ((GameComponent)_soundHolder.Value).PostStateMachineEvent("stop_sound");
}
