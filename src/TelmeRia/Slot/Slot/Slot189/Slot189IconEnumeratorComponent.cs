/*
 * Sets up the per-engine icon enumerators for this slot's free spins and supplies random icons for
 * filling the reels. Engine 0 takes fake reels from the regular config, chosen by free spin mode,
 * while every other engine keeps its own free spin reels. Random icons likewise come from the
 * regular range for engine 0 and from the respins dimmed range for the other engines.
 */
using System;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon.Slot189;

namespace TelmeRia.Slot.Slot.Slot189
{
    internal class Slot189IconEnumeratorComponent : MultiEngineIconEnumeratorComponent
    {
        private readonly Slot189Config _slotConfig;

        public Slot189IconEnumeratorComponent(Slot189Config slotConfig)
        {
            _slotConfig = slotConfig;
        }

        protected override void OnStartGeneralFreeSpins(SpinResponse spinResponse)
        {
            for (var i = 0; i < _multiFreeSpinReels.Length; i++)
            {
                if (i == 0)
                {
                    // Mode id 0 selects the first-mode fake reels, and any other id selects the
                    // second-mode ones.
                    _iconEnumerators[i].SetSpinedReels(spinResponse.freeSpinModeId == 0
                        ? _slotConfig.Regular.FreeSpinsFirstModeFakeReels
                        : _slotConfig.Regular.FreeSpinsSecondModeFakeReels);
                }
                else
                {
                    _iconEnumerators[i].SetSpinedReels(_multiFreeSpinReels[i]);
                }
            }
        }

        protected override Func<int, int> GetIconsRandomFunc(int index)
        {
            // The engine index is captured once per engine and the lambda's argument is ignored,
            // so each call is a fresh draw from that engine's range.
            return i => index == 0 ? _slotConfig.Regular.GetRandomIcon() : _slotConfig.Respins.GetRandomIcon();
        }
    }
}
