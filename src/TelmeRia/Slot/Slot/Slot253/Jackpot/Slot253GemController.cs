/*
 * Drives one gem node per reel, found by the "gem_{0}" pattern. ShowLight posts "anim", while
 * HideLight and DisableLights post "default".
 */
using TelmeRia.Slot.Scene;
using TelmeRia.Shared;
using Monosyne.Scene.V3;
using System;
using System.Collections.Generic;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot253.Jackpot
{
    public class Slot253GemController : IGemController
    {
        private readonly Lazy<List<ControlNode>> _gems;

        public Slot253GemController(ISlotSceneProvider slotSceneProvider)
        {
            // Lookup is deferred to the first light call, so the slot scene must be loaded by
            // then.
            _gems = new Lazy<List<ControlNode>>(() => slotSceneProvider.SlotScene.FindAllByPattern<ControlNode>("gem_{0}"));
        }
        public void ShowLight(int reel)
        {
            // The reel index goes straight into the list; a reel beyond the found gems throws.
            _gems.Value[reel].PostStateMachineEvent("anim");
        }

        public void HideLight(int reel)
        {
            _gems.Value[reel].PostStateMachineEvent("default");
        }

        public void DisableLights()
        {
            foreach (var gem in _gems.Value)
            {
                gem.PostStateMachineEvent("default");
            }
        }
    }
}
