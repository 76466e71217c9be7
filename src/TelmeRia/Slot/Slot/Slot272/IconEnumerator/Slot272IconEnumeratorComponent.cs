/*
 * Picks fake-reel icons for this slot across its several engines. Engines listed as hunter engines
 * in the battle config get random icons from the current hunter's first fake reel. Monster engines
 * get random icons from a random monster's first fake reel. Both are passed through the battle
 * replacement rules; other engines use the base behaviour. On the first entry into the init-game
 * state, engines are desynchronized and base-game fake reels are set. Starting general free spins
 * switches to free-spin fake reels, and stopping free spins switches back.
 */
using System;
using System.Linq;
using Autofac;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot272.Config.Battle;
using TelmeRia.Slot.Slot.Slot272.SmartFakeReels;
using Monosyne.Ext.Utils;

namespace TelmeRia.Slot.Slot.Slot272.IconEnumerator
{
    // ReSharper disable once InconsistentNaming
    internal class Slot272IconEnumeratorComponent : MultiEngineIconEnumeratorComponent
    {
        private readonly ISlot272BattleConfig _battleConfig;
        private readonly Slot272IconReplacer _iconReplacer;
        private readonly ISlot272SmartFakeReelsController _smartFakeReelsController;
        private readonly IStartGameResponseProvider _startGameResponseProvider;
        private readonly IGameStateMachine<SpinResponse> _stateMachine;

        /// <summary>
        /// The hunter id is read from the start-game response on first use only, then kept for the
        /// component's lifetime. A later change of hunter is not picked up here.
        /// </summary>
        private readonly Lazy<int> _currentHunterId;

        public Slot272IconEnumeratorComponent(
            ISlot272BattleConfig battleConfig,
            Slot272IconReplacer iconReplacer,
            ISlot272SmartFakeReelsController smartFakeReelsController,
            IStartGameResponseProvider startGameResponseProvider,
            IGameStateMachine<SpinResponse> stateMachine)
        {
            _battleConfig = battleConfig;
            _iconReplacer = iconReplacer;
            _smartFakeReelsController = smartFakeReelsController;
            _startGameResponseProvider = startGameResponseProvider;
            _stateMachine = stateMachine;
            _currentHunterId = new Lazy<int>(GetHunterId);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _stateMachine.GetInitGame().Entered += OnInitialize;
        }

        private void OnInitialize()
        {
            // The handler unsubscribes itself first, so this setup runs once even if init-game is
            // entered again.
            _stateMachine.GetInitGame().Entered -= OnInitialize;

            _smartFakeReelsController.DeSynchronizeEngines();
            _smartFakeReelsController.SetBaseGameDefaulFakeReels();
        }

        private int GetHunterId()
        {
            // The start-game response must already be available when a hunter engine first asks
            // for an icon, because that is when this runs.
            return _startGameResponseProvider.Response.SpinResponse.GetProgressValue(_battleConfig
                .HunterIndexProgressiveId);
        }

        protected override Func<int, int> GetIconsRandomFunc(int index)
        {
            if (_battleConfig.HunterEngineIndexes.Contains(index))
                return i => GetHunterRandomIcon();
            if (_battleConfig.MonsterEngineIndexes.Contains(index))
                return i => GetMonsterRandomIcon();
            return base.GetIconsRandomFunc(index);
        }

        private int GetHunterRandomIcon()
        {
            // First throws if no configured hunter has the current id. Only the hunter's first
            // fake reel is sampled.
            var icon = _battleConfig.Hunters.First(x => x.Id == _currentHunterId.Value).FakeReels.First()
                .RandomElement();
            return _iconReplacer.GetBattleReplacedIcon(icon);
        }

        private int GetMonsterRandomIcon()
        {
            // A monster is picked anew for every icon, so a single reel can show icons from
            // different monsters.
            var icon = _battleConfig.Monsters.RandomElement().FakeReels.First().RandomElement();
            return _iconReplacer.GetBattleReplacedIcon(icon);
        }

        protected override void OnStopFreeSpins(SpinResponse spinResponse)
        {
            base.OnStopFreeSpins(spinResponse);
            _smartFakeReelsController.SetBaseGameDefaulFakeReels();
        }

        protected override void OnStartGeneralFreeSpins(SpinResponse spinResponse)
        {
            base.OnStartGeneralFreeSpins(spinResponse);
            _smartFakeReelsController.SetFreeSpinDefaulFakeReels();
        }
    }
}
