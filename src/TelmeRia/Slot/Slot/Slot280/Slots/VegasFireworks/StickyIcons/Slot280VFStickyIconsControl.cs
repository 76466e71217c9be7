/*
 * Owns the scene controls for sticky chips and fireworks, keyed by board position. Holders, stubs
 * and sounds are looked up in the scene lazily on first use. At most one chip and one firework are
 * created per position, inside that position's holder, and both are tracked in dictionaries.
 * Showing either sets the position's stub "on", and a finished explosion removes the firework and
 * sets the stub "off". Most per-position calls do nothing for positions without a control, and
 * ResetAll clears everything for a fresh round.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Scene;
using TelmeRia.Shared;
using TelmeRia.Slot.Slot.Slot269.Sticky;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using Slots.Common.Utils;
using static Slots.Common.Utils.Machines.UtilsV3;
namespace TelmeRia.Slot.Slot.Slot280.Slots.VegasFireworks.StickyIcons
{
    internal class Slot280VFStickyIconsControl : ISlot280VFStickyControl
    {
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly SlotUiControlFactory _slotUiControlFactory;
        /// <summary>
        /// Both holder lists are indexed directly by board position.
        /// </summary>
        private readonly Lazy<IList<ControlNode>> _stubs;
        private readonly Lazy<IList<ContainerNode>> _coinHolders;
		private readonly Lazy<SoundPlayerNode> _landingSound;
		private readonly Lazy<SoundPlayerNode> _updateSound;
		private readonly Lazy<SoundPlayerNode> _winSound;
        /// <summary>
        /// Holds at most one chip per position and is emptied only by ResetAll.
        /// </summary>
        private readonly IDictionary<int, Slot269ChipUiControlBase> _chips = new Dictionary<int, Slot269ChipUiControlBase>();
        private readonly IDictionary<int, Slot269FireworkUiControl> _fireworks = new Dictionary<int, Slot269FireworkUiControl>();
		private const string HolderPattern = "holder_{0}";
		private const string StubPattern = "stub_{0}";

        public Slot280VFStickyIconsControl(ISlotSceneProvider slotSceneProvider, SlotUiControlFactory slotUiControlFactory)
        {
            _slotSceneProvider = slotSceneProvider;
            _slotUiControlFactory = slotUiControlFactory;
            _stubs = new Lazy<IList<ControlNode>>(GetStubsHolders);
            _coinHolders = new Lazy<IList<ContainerNode>>(GetCoinsHolders);
            _landingSound = new Lazy<SoundPlayerNode>(() => slotSceneProvider.SoundScene.FindById<AbstractNode>("scatter_land_red").GetSound());
            _updateSound = new Lazy<SoundPlayerNode>(() => slotSceneProvider.SoundScene.FindById<AbstractNode>("prize_update").GetSound());
			_winSound = new Lazy<SoundPlayerNode>(() => slotSceneProvider.SoundScene.FindById<AbstractNode>("scatter_win_red").GetSound());
        }
        
        private IList<ControlNode> GetStubsHolders()
        {
            return _slotSceneProvider.SlotScene.FindById<AbstractNode>("stub_holder").FindAllByPattern<ControlNode>(StubPattern);
        }

        private IList<ContainerNode> GetCoinsHolders()
        {
            return _slotSceneProvider.SlotScene.FindById<AbstractNode>("stickyicons_holder").FindAllByPattern<ContainerNode>(HolderPattern);
        }

        private async Task CreateChipAsync<T>(int position, IDictionary<int, Slot269ChipUiControlBase> container, CancellationToken token) where T : Slot269ChipUiControlBase
        {
            // An existing chip is reused, so a repeated CreateStickyIconAsync only refreshes its
            // text and shows it again.
            if (container.ContainsKey(position))
                return;
            
            T chip = await _slotUiControlFactory.CreateAndInitializeAsync<T>(_coinHolders.Value[position], token);
            Utils.ThrowCanceledIfNull(chip);
            container.Add(position, chip);
        }

        public Task PrepareFireworksAsync(IList<int> positions, CancellationToken token)
        {
            // Fireworks are created concurrently, and positions that already have one are skipped.
            return Task.WhenAll(positions.Select(x => CreateFireworkAsync(x, token)));
        }

        public async Task CreateStickyIconAsync(int position, double value, bool animated, int jackpot, bool updated, CancellationToken token)
        {
            // Cancellation is checked before any scene work starts.
            token.ThrowIfCancellationRequested();
            await CreateChipAsync<Slot269RedChipUiControl>(position, _chips, token);
            // The text is set only after creation, because SetChipText ignores positions without a
            // chip.
            SetChipText(position, value);
            _chips[position].Show(animated, jackpot, updated);
            _stubs.Value[position].PostStateMachineEvent("on");
        }

        public void UpdateStickyIcon(int position, double value)
        {
            // A position without a chip gets neither new text nor an update animation.
            SetChipText(position, value);
            if (_chips.ContainsKey(position))
            {
                _chips[position].Update();
            }
        }

        private async Task CreateFireworkAsync(int position, CancellationToken token)
        {
            if (_fireworks.ContainsKey(position))
                return;
            // Fireworks go into the same holder as a chip at that position.
            Slot269FireworkUiControl firework = await _slotUiControlFactory.CreateAndInitializeAsync<Slot269FireworkUiControl>(_coinHolders.Value[position], token);
            Utils.ThrowCanceledIfNull(firework);
            _fireworks.Add(position, firework);
        }

        public void ShowFirework(int position, int level)
        {
            // Positions without a prepared firework are ignored, leaving the stub untouched.
            if (!_fireworks.ContainsKey(position))
                return;
            _fireworks[position].Show(level);
            _stubs.Value[position].PostStateMachineEvent("on");
        }

        public AbstractIntervalAction GetWinAction(int position, int jackpotId, bool updated)
        {
            // An empty position gives a zero-length action, so the parallel win group still gets
            // one entry per position.
            return _chips.ContainsKey(position) ? _chips[position].GetWinAction(jackpotId, updated) : new EmptyIntervalAction(0);
        }

        public AbstractIntervalAction GetWinSound()
        {
            return _winSound.Value.GetPlaySoundAnimation();
        }

        public void UnstickIcon(int position)
        {
            if (!_chips.ContainsKey(position))
                return;
            _chips[position].Hide();
        }

        public async Task ExplodeAsync(int position, int level, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            if (!_fireworks.ContainsKey(position))
                return;
            // The firework's win animation finishes before the firework is removed from its holder
            // and forgotten.
            await _fireworks[position].WinAsync(level);
            _coinHolders.Value[position].RemoveChild(_fireworks[position]);
            _fireworks.Remove(position);
            _stubs.Value[position].PostStateMachineEvent("off");
        }

        private void SetChipText(int position, double value)
        {
            if (_chips.ContainsKey(position) && _chips[position] != null)
            {
                _chips[position].SetCoinValue(value);
            }
        }
        
        public void PlayLandingSound()
        {
            _landingSound.Value.PlaySound();
        }

        public void PlayUpdateSound()
        {
            _updateSound.Value.PlaySound();
        }
        
        public void ResetAll()
        {
            // IsValueCreated keeps a reset from forcing scene lookups that were never needed.
            if (_stubs.IsValueCreated)
            {
                _stubs.Value.ForEach(x => x.PostStateMachineEvent("off"));
            }
            if (_coinHolders.IsValueCreated)
            {
                _coinHolders.Value.ForEach(x => x.RemoveAllChildren());
            }
            // After clearing, later create calls build fresh controls instead of finding stale
            // entries.
            _chips.Clear();
            _fireworks.Clear();
        }
    }
}
