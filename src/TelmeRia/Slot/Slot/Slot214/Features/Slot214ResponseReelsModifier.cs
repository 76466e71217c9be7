/*
 * While the slot mode is anything other than regular spins, replaces in place each view reel icon
 * listed in Slot214Constants.BigIconsIds with its mapped id. In regular spins, responses pass
 * through unchanged.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ReponseModifiers;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot214.Switcher;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot214.Features
{
    public class Slot214ResponseReelsModifier : ListenerSlotComponent, IResponseModifier<SpinResponse>, IListener<Slot214Events.SlotModeChanged>
    {
        private bool _needModify;

        public void Modify(SpinResponse current, SpinResponse previous)
        {
            if (!_needModify)
            {
                return;
            }

            foreach (var reel in current.ViewReels)
            {
                for (var i = 0; i < reel.Count; i++)
                {
                    // The lookup uses the value read before replacement, so each cell is mapped at
                    // most once per call.
                    var iconId = reel[i];
                    if (Slot214Constants.BigIconsIds.ContainsKey(iconId))
                    {
                        reel[i] = Slot214Constants.BigIconsIds[iconId];
                    }
                }
            }
        }

        public void Handle(Slot214Events.SlotModeChanged message)
        {
            _needModify = message.SlotMode != SlotMode.RegularSpins;
        }
    }
}
