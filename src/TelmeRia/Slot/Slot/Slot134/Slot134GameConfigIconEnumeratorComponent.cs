/*
 * Builds the reel strips used to show spins. Regular strips are used as prepared. Free-spin strips
 * have collectable and scatter icons swapped for random low icons. For collectable modes, a lazily
 * built set has wild and jackpot icons swapped instead. When general free spins start, the
 * enumerator gets the set chosen by the response's free-spin mode id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.Slot.SlotCommon.Slot134;

namespace TelmeRia.Slot.Slot.Slot134
{
    class Slot134GameConfigIconEnumeratorComponent : GameConfigIconEnumeratorComponent
    {
        private readonly Lazy<List<List<int>>> _collectibleReels;
        
        private List<List<int>> _baseFreeSpinsReels;

        public Slot134GameConfigIconEnumeratorComponent() : base(null)
        {
            // This is built on first use from _baseFreeSpinsReels, so PrepareReels must run before
            // any collectable mode starts. Later PrepareReels calls do not rebuild it.
            _collectibleReels = new Lazy<List<List<int>>>(
                () =>
                {
                    return InitReels(_baseFreeSpinsReels, GetCollectibleSubstituteIcon);
                });
        }

        protected override void PrepareReels()
        {
            // Regular-spin strips take priority over the static config. Free spins reuse these
            // strips when they have none of their own.
            var spinedReels = _gameConfig.RegularSpinConfig.SpinedReels ??
                              _gameConfig.StaticConfig.SpinedReels;

            _regularSpinReels = _reelsPreparer.PrepareReels(spinedReels, _slotParams);
            _baseFreeSpinsReels = _reelsPreparer.PrepareReels(_gameConfig.FreeSpinConfig.SpinedReels ?? spinedReels,
                _slotParams);
            _freeSpinReels = InitReels(_baseFreeSpinsReels, GetFreeSpinsSubstituteIcon);
        }

        protected override void OnStartGeneralFreeSpins(SpinResponse spinResponse)
        {
            var reels = GetReels(spinResponse.freeSpinModeId, _freeSpinReels);

            _iconEnumerator.SetSpinedReels(reels);
        }

        /// <summary>
        /// Makes new lists. Each random replacement is drawn once here, so a prepared strip keeps
        /// the same icons on every later spin.
        /// </summary>
        private List<List<int>> InitReels(List<List<int>> reels, Func<int,int> selector)
        {
            return reels.Select(reel => reel.Select(selector).ToList()).ToList();
        }

        private int GetFreeSpinsSubstituteIcon(int icon)
        {
            if (icon == Slot134Constants.CollectableIconId || icon == Slot134Constants.ScatterIconId)
            {
                return GetRandomIcon();
            }
            
            return icon;
        }


        private int GetCollectibleSubstituteIcon(int icon)
        {
            switch (icon)
            {
                case Slot134Constants.WildIconId:
                case Slot134Constants.JackpotIconId:
                    return GetRandomIcon();
                default:
                    return icon;
            }
        }

        private List<List<int>> GetReels(int freeSpinModeId, List<List<int>> defaultReels)
        {
            // Mode ids 1 and 9 pick the collectable strips. Any other id, including the undefined
            // -1, keeps the default strips.
            if(!Slot134Helper.IsCollectableMinigame(freeSpinModeId))
                return defaultReels;
            
            return _collectibleReels.Value;
        }

        private int GetRandomIcon()
        {
            return RandomIconHelper.GetRandomIconByAmount(Slot134Constants.StartLowIconId,
                Slot134Constants.LowIconsCount);
        }
    }
}
