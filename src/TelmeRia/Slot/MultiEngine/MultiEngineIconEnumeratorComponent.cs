using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ReelsEngine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// The icon enumerators of a multi-engine slot: every engine spins the reels of its own game config
    /// (its free-spin reels while free spins run), and shows at start its part of the start response when
    /// that part makes it active, or else reels of random icons.
    /// </summary>
    public class MultiEngineIconEnumeratorComponent : GameConfigIconEnumeratorComponent
    {
        protected readonly Random Random = new Random();

        protected MultiEngineMachineEnvironment _multiEnvironment;
        protected MultiEngineSlotParams _multiSlotParams;
        protected ReadOnlyCollection<IIconEnumerator> _iconEnumerators;
        protected ReadOnlyCollection<MultiEngineReelMapping> _reelMappings;
        protected MultiEngineResponseHolder _responseHolder;
        protected List<List<int>>[] _multiRegularSpinReels;
        protected List<List<int>>[] _multiFreeSpinReels;

        public override void ProcessEnvironment()
        {
            _multiEnvironment = (MultiEngineMachineEnvironment)MachineEnvironment;
            _multiSlotParams = _multiEnvironment.MultiSlotParams;
            _iconEnumerators = _multiSlotParams.MultiIconEnumerators;
            _reelMappings = _multiEnvironment.ReelMappings;
            _responseHolder = _multiEnvironment.MultiResponseHolder;
            base.ProcessEnvironment();
        }

        protected virtual IConfigReelsPreparer GetCofigReelsPreparer()
        {
            return _reelsPreparer;
        }

        /// <summary>
        /// The regular and free-spin reels of every engine, from its own game config (the free-spin reels
        /// fall back on the regular ones, and both on the static ones).
        /// </summary>
        protected override void PrepareReels()
        {
            var preparer = GetCofigReelsPreparer();
            var configs = _multiEnvironment.MultiGameConfigs;
            _multiRegularSpinReels = configs.Select((config, i) => preparer.PrepareReels(
                config.RegularSpinConfig.SpinedReels ?? config.StaticConfig.SpinedReels, _multiSlotParams.Params[i])).ToArray();
            _multiFreeSpinReels = configs.Select((config, i) => preparer.PrepareReels(
                config.FreeSpinConfig.SpinedReels ?? config.RegularSpinConfig.SpinedReels ?? config.StaticConfig.SpinedReels,
                _multiSlotParams.Params[i])).ToArray();
        }

        protected override void PrepareEnumerator()
        {
            var startResponse = MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse;
            var initialViewReels = ReelsProbe.ToLineReel(GetInitialReels);
            SetSpinnedReels(StartGameResponse.TotalFreeSpins != 0 ? _multiFreeSpinReels : _multiRegularSpinReels);
            for (var i = 0; i < _iconEnumerators.Count; i++)
            {
                var mapping = _reelMappings[i];
                _responseHolder.IsActiveEngines[i] = mapping.IsActive(initialViewReels, startResponse, null);
                _iconEnumerators[i].SetInitialReels(_responseHolder.IsActiveEngines[i]
                    ? ReelsProbe.ToLineReel(mapping.ExtractSubViewReels(initialViewReels))
                    : CreateFakeInitialReels(i, mapping.Bounds.Width, mapping.Bounds.Height));
            }
        }

        protected void SetSpinnedReels(List<List<int>>[] reels)
        {
            for (var i = 0; i < _iconEnumerators.Count; i++)
                _iconEnumerators[i].SetSpinedReels(reels[i]);
        }

        protected override void OnStartGeneralFreeSpins(SpinResponse spinResponse)
        {
            SetSpinnedReels(_multiFreeSpinReels);
        }

        protected override void OnStopFreeSpins(SpinResponse spinResponse)
        {
            SetSpinnedReels(_multiRegularSpinReels);
        }

        /// <summary>
        /// Start reels of random icons for an engine, line by line (height lines of width icons).
        /// </summary>
        protected List<List<int>> CreateFakeInitialReels(int engineIndex, int width, int height)
        {
            var randomIcon = GetIconsRandomFunc(engineIndex);
            return Enumerable.Range(0, height)
                .Select(line => Enumerable.Range(0, width).Select(reel => randomIcon(reel)).ToList())
                .ToList();
        }

        /// <summary>
        /// A random icon for a reel of the engine: one of the icons of that reel in the engine's regular spin
        /// reels (which are kept line by line).
        /// </summary>
        protected virtual Func<int, int> GetIconsRandomFunc(int index)
        {
            return reel =>
            {
                var lines = _multiRegularSpinReels[index];
                return lines[Random.Next(lines.Count)][reel];
            };
        }
    }
}
