/*
 * Drives the fireworks icons of the fourth respin mode. When the init-game state is entered, it
 * takes that mode's reel engines and listens to the first engine's reel stops, showing fireworks
 * as their reel lands. PrepareFireworksAsync has to run before fireworks can appear, because the
 * sticky control ignores positions without a created firework. ShowExplosionsAsync explodes
 * fireworks one at a time, blanks each one's reel cell, and for levels above zero multiplies
 * nearby non-jackpot chip values, writing them back into the caller's dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Slot.Slot269.Sticky;
using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot4;
using TelmeRia.Slot.Slot.Slot280.ReSpins;
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using Monosyne.Ext;
using ReelsEngine.Components;

namespace TelmeRia.Slot.Slot.Slot280.Slots.VegasFireworks.StickyIcons
{
    internal class Slot280VFFireworksController : IDisposable
    {
        private readonly ISlot280VFStickyControl _stickyControl;
        private readonly IFireworkPositionsCalculator _calculator;
        private readonly Slot280SlotConfigurator _slotConfigurator;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly Slot280ViewReelsExtractor _viewReelsExtractor;
        private readonly ISlot280Slot4IconsConfig _iconsConfig;
        private readonly Slot280VFChipsInfoProvider _chipsInfoProvider;
        private readonly IGameStateMachine<SpinResponse> _stm;
        
        /// <summary>
        /// Null until OnGameInit runs; SetEmptyIcon indexes this list, so explosions need init to
        /// have happened first.
        /// </summary>
        private IList<ReelEngine> _respinReelEngines;
        private ReelEngine _respinReelEngine;

        /// <summary>
        /// Each read extracts the view reels again from the current response, so methods read it
        /// once and reuse that snapshot.
        /// </summary>
        private List<List<int>> ViewReels => _viewReelsExtractor.ExtractViewReels(_responseProvider.Current);

        public Slot280VFFireworksController(ISlot280VFStickyControl stickyControl, IFireworkPositionsCalculator calculator, Slot280SlotConfigurator slotConfigurator, IResponseProvider<SpinResponse> responseProvider, Slot280ViewReelsExtractor viewReelsExtractor, ISlot280Slot4IconsConfig iconsConfig, Slot280VFChipsInfoProvider chipsInfoProvider, IGameStateMachine<SpinResponse> stm)
        {
            _stickyControl = stickyControl;
            _calculator = calculator;
            _slotConfigurator = slotConfigurator;
            _responseProvider = responseProvider;
            _viewReelsExtractor = viewReelsExtractor;
            _iconsConfig = iconsConfig;
            _chipsInfoProvider = chipsInfoProvider;
            _stm = stm;

            // The subscription is removed in Dispose.
            stm.GetInitGame().Entered += OnGameInit;
        }
        
        private void OnGameInit()
        {
            _respinReelEngines = _slotConfigurator.GetEnginesByMode(Slot280GameMode.ReSpinsMode4);
            // Only the first engine's stop events are observed; First throws if the mode has no
            // engines.
            _respinReelEngine = _respinReelEngines.First();
            _respinReelEngine.ReelStoped += OnRespinReelStopped;
        }

        private void OnRespinReelStopped(int reel)
        {
            List<List<int>> viewReels = ViewReels;
            // Restricted to the reel that just stopped, so fireworks already shown on earlier
            // reels are not shown again.
            IList<IconIndex> fireworksIndexes = viewReels
                .Find(_iconsConfig.FireworksIconsIds)
                .Where(x => x.Reel == reel)
                .ToList();
            foreach (IconIndex icon in fireworksIndexes)
            {
                // The level is the icon's index in FireworksIconsIds, so the first configured id
                // is level 0.
                int level = _iconsConfig.FireworksIconsIds.IndexOf(icon.DrawableIndex);
                int position = _calculator.GetPosition(icon.Reel, icon.Line);
                _stickyControl.ShowFirework(position, level);
            }
        }

        public Task PrepareFireworksAsync(CancellationToken token)
        {
            IList<int> positions = _chipsInfoProvider.GetFireworksPositions(ViewReels);
            return _stickyControl.PrepareFireworksAsync(positions, token);
        }

        public void ShowFireworks()
        {
            foreach (IconIndex icon in ViewReels.Find(_iconsConfig.FireworksIconsIds).ToList())
            {
                int level = _iconsConfig.FireworksIconsIds.IndexOf(icon.DrawableIndex);
                int position = _calculator.GetPosition(icon.Reel, icon.Line);
                _stickyControl.ShowFirework(position, level);
            }
        }

        public async Task ShowExplosionsAsync(IDictionary<int, double> stickedIcons, CancellationToken token)
        {
            List<List<int>> viewReels = ViewReels;
            IList<IconIndex> fireworksIndexes = viewReels.Find(_iconsConfig.FireworksIconsIds);
            foreach (IconIndex icon in fireworksIndexes)
            {
                int level = _iconsConfig.FireworksIconsIds.IndexOf(icon.DrawableIndex);
                int position = _calculator.GetPosition(icon.Reel, icon.Line);
                // The cell is blanked before the explosion is awaited.
                SetEmptyIcon(icon);
                // Awaited in sequence, so explosions play one after another and a cancelled token
                // stops the rest.
                await _stickyControl.ExplodeAsync(position, level, token);
                // Level 0 fireworks explode without changing any chip value.
                if (level > 0)
                {
                    UpdateChipValues(stickedIcons, viewReels, position, level);
                }
            }
        }

        private void UpdateChipValues(IDictionary<int, double> stickedIcons, List<List<int>> viewReels, int center, int multiplier)
        {
            IList<int> affectedPositions = _calculator.GetAffectedPositions(center);
            IList<int> jackpotIconsIds = _iconsConfig.JackpotIconsIds;
            IList<int> jackpotIconPositions = viewReels
                .Find(jackpotIconsIds)
                .Select(x => _calculator.GetPosition(x.Reel, x.Line))
                .ToList();
            foreach (int position in affectedPositions)
            {
                // Positions with no sticked chip are skipped, and jackpot chips keep their value.
                if (!stickedIcons.ContainsKey(position) || jackpotIconPositions.Contains(position))
                    continue;
                // Example: a chip worth 3 hit by a level 2 firework becomes 3 * (2 + 1) = 9.
                double value = stickedIcons[position] * (multiplier + 1);
                _stickyControl.UpdateStickyIcon(position, value);
                // Written back, so later explosions compound: 3 hit at level 1 and then at level 2
                // becomes 6 and then 18.
                stickedIcons[position] = value;
            }

            // The sound plays whenever the calculator returns any positions, even if no chip among
            // them changed.
            if (!affectedPositions.IsNullOrEmpty())
            {
                _stickyControl.PlayUpdateSound();
            }
        }

        private void SetEmptyIcon(IconIndex icon)
        {
            // The engine is chosen by the icon's line, and its force-stopped entity is taken at
            // the icon's reel and index 0; if that entity is null, nothing is set.
            ReelEngine reelEngine = _respinReelEngines[icon.Line];
            Monosyne.Entities.Index index = reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            reelEngine.GetForceStopedEntity(icon.Reel, 0)?.Set(index, _iconsConfig.EmptyIconId);
        }

        public void Dispose()
        {
            _stm.GetInitGame().Entered -= OnGameInit;
            // The reel-stop handler was attached only if OnGameInit ran.
            if (_respinReelEngine != null)
            {
                _respinReelEngine.ReelStoped -= OnRespinReelStopped;
            }
        }
    }
}
