/*
 * Keeps the battle's hunters in two stacks: alive hunters with the active one on top, and defeated
 * hunters with the latest loss on top. The ShowAsync overloads move hunters between the stacks,
 * put the top hunter's character into the "slayerHolder" node and set every indicator's animation.
 * LoseAsync moves the top hunter to the defeated stack, and the next ShowAsync brings up the new
 * top. _currentHunter is shared by all methods, so WinAsync, LoseAsync and FakeReels need a hunter
 * to be shown first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Shared;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Slot.Slot272.Config.Battle;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot272.Battle.Factory;
using TelmeRia.Slot.Slot.Slot272.Battle.Ui;
using TelmeRia.Slot.Slot.Slot272.Battle.Sound;
using Monosyne.Actions.Interval;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot272.Battle.Providers
{
    /// <summary>
    /// Pairs a hunter's config with its indicator node; Character is set only while that hunter is
    /// shown.
    /// </summary>
    internal class Slot272HunterInfo
    {
        public Slot272HunterConfig Config { get; }
        public AbstractNode Indicator{ get; }
        public ISlot272Character Character { get; set; }

        public Slot272HunterInfo(Slot272HunterConfig config, AbstractNode indicator)
        {
            Config = config;
            Indicator = indicator;            
        }
    }

    internal class Slot272HunterProvider
    {
        private readonly ISlot272BattleConfig _battleConfig;
        private readonly Slot272CharacterFactory _characterFactory;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly IFramePulse _framePulse;
        private readonly Slot272LoseAnimationProvider _loseAnimationProvider;
        private readonly Slot272ReviveAnimationProvider _reviveAnimationProvider;
        private readonly Lazy<AbstractNode> _characterHolder;
        private readonly Lazy<Stack<Slot272HunterInfo>> _aliveHunters;
        /// <summary>
        /// Hunters only ever arrive here by popping the alive stack, so popping them all back
        /// restores the configured order.
        /// </summary>
        private readonly Stack<Slot272HunterInfo> _deadHunters = new Stack<Slot272HunterInfo>();
        private readonly Slot272BattleSoundProvider _soundProvider;
        
        private Slot272HunterInfo _currentHunter;

        private const string IndicatorPattern = "slayerIndicator{0}";

        /// <summary>
        /// Reads the current hunter, so it throws while no hunter is shown.
        /// </summary>
        public IList<IList<int>> FakeReels => _currentHunter.Config.FakeReels;

        public Slot272HunterProvider(
            ISlot272BattleConfig battleConfig, 
            Slot272CharacterFactory characterFactory, 
            ISlotSceneProvider slotSceneProvider,
            IFramePulse framePulse,
            Slot272LoseAnimationProvider loseAnimationProvider,
            Slot272ReviveAnimationProvider reviveAnimationProvider,
            Slot272BattleSoundProvider soundProvider)
        {
            _battleConfig = battleConfig;
            _characterFactory = characterFactory;
            _slotSceneProvider = slotSceneProvider;
            _framePulse = framePulse;
            _loseAnimationProvider = loseAnimationProvider;
            _reviveAnimationProvider = reviveAnimationProvider;
            _soundProvider = soundProvider;
            _characterHolder = new Lazy<AbstractNode>(() => _slotSceneProvider.SlotScene.FindById<AbstractNode>("slayerHolder"));
            _aliveHunters = new Lazy<Stack<Slot272HunterInfo>>(GetHunters);
        }

        private Stack<Slot272HunterInfo> GetHunters()
        {
            // Indicators are matched to hunters by list position, so the scene needs at least as
            // many "slayerIndicator" nodes as there are configured hunters.
            var nodes = _slotSceneProvider.SlotScene.FindById<AbstractNode>("slayerIndicators").FindAllByPattern<AbstractNode>(IndicatorPattern);
            var stack = new Stack<Slot272HunterInfo>();

            // Pushing in reverse leaves hunter 0 on top: with three hunters the pushes are 2, 1,
            // 0, and Peek returns 0.
            for (var i = _battleConfig.Hunters.Count - 1; i >= 0; i--)
            {
                stack.Push(new Slot272HunterInfo(_battleConfig.Hunters[i], nodes[i]));
            }

            return stack;
        }

        public async Task ShowAsync(int hunterIndex, CancellationToken token)
        {
            // Large indices are clamped to the last hunter; a negative index skips the pop loop
            // below and shows hunter 0.
            if (hunterIndex >= _battleConfig.Hunters.Count)
            {
                hunterIndex = _battleConfig.Hunters.Count - 1;
            }

            // The config Id is compared with the index; if they match, the stacks are left as they
            // are.
            if (_currentHunter?.Config.Id == hunterIndex)
            {
                return;
            }

            while (_deadHunters.Count > 0)
            {
                _aliveHunters.Value.Push(_deadHunters.Pop());
            }

            // With index 2 and three hunters, hunters 0 and 1 become defeated and hunter 2 stays
            // on top.
            for (var i = 0; i < hunterIndex; i++)
            {
                _deadHunters.Push(_aliveHunters.Value.Pop());
            }

            await ShowAsync(token, "off");
        }

        public Task HideAsync(CancellationToken token)
        {
            RemoveHunter();

            while (_deadHunters.Count > 0)
            {
                _aliveHunters.Value.Push(_deadHunters.Pop());
            }

            // All hunters are alive again after the reset, so every indicator plays "hide".
            var actions = _aliveHunters.Value.Select(x => x.Indicator.GetAnimation("hide")).ToList();

            return _framePulse.StartActionAsync(new ParallelInterval(actions), token);
        }

        public async Task ShowAsync(CancellationToken token, string hideState = "hideAnim")
        {
            // The holder is emptied even when no hunter is left to show.
            RemoveHunter();

            if (_aliveHunters.Value.Count == 0)
            {
                return;
            }

            // Set before the await so that a ShowAsync or HideAsync started meanwhile can replace
            // or clear it.
            _currentHunter = _aliveHunters.Value.Peek();

            var info = _currentHunter;
            var character = await _characterFactory.CreateHunterAsync(info.Config, token);

            // Another call changed the current hunter during creation, so this character is
            // dropped and never added to the holder.
            if (_currentHunter != info)
            {
                return;
            }
            
            info.Character = character;

            AddToHolder(info.Character);

            // The shown hunter's indicator plays hideState, defeated ones "off" and the other
            // alive ones "static", all in one parallel action alongside the character's show.
            var hideIndicatorAnims = _currentHunter.Indicator.GetAnimation(hideState).GetArray();
            var slayersDeath = _deadHunters.Select(x => x.Indicator.GetAnimation("off"));
            var slayersAlive = _aliveHunters.Value
                .Where(x => x.Config.Id != _currentHunter.Config.Id)
                .Select(x => x.Indicator.GetAnimation("static"));

            await Task.WhenAll(
                _framePulse.StartActionAsync(
                        new ParallelInterval(
                            slayersAlive
                                .Concat(slayersDeath)
                                .Concat(hideIndicatorAnims)
                                .ToList()),
                        token),
                _currentHunter.Character.ShowAsync(token)
             );
                
            await character.IdleAsync(token);
        }
        
        /// <summary>
        /// Shows the top hunter with the default "hideAnim" state once delay has passed on the
        /// frame pulse.
        /// </summary>
        private async Task ShowWithDelayAsync(int delay, CancellationToken token)
        {
            await GameTimer.Wait(delay, _framePulse, token);
            await ShowAsync(token);
        }

        public async Task WinAsync(CancellationToken token)
        {
            _soundProvider.PlayHunterWinSound(_currentHunter.Config.Id);
            await _currentHunter.Character.WinAsync(token);
            await _currentHunter.Character.IdleAsync(token);
        }

        public async Task LoseAsync(CancellationToken token)
        {
            await Task.WhenAll(
                _loseAnimationProvider.HunterLoseAsync(token),
                _currentHunter.Character.LoseAsync(token)
            );

            // Only the stacks change here; the character stays in the holder and _currentHunter is
            // unchanged until the next ShowAsync.
            if (_aliveHunters.Value.Count > 0)
            {
                _deadHunters.Push(_aliveHunters.Value.Pop());
            }
        }

        public async Task ReviveHuntersAsync(CancellationToken token)
        {            
            while (_deadHunters.Count > 0)
            {
                _aliveHunters.Value.Push(_deadHunters.Pop());
            }

            // Stacks enumerate top first, so after Reverse the last hunter comes first: with three
            // hunters and a delay of 100, hunter 2 starts at 0, hunter 1 at 100 and hunter 0 at
            // 200.
            var actions = _aliveHunters.Value
                .Reverse()
                .Select((v, i) => GetAnimationWithDelay(v.Indicator, "revive", _battleConfig.ReviveAnimationDelay * i))
                .ToList();

            await _reviveAnimationProvider.ShowReviveTooltipAsync(token);
            // This action is started without the token.
            await _framePulse.StartActionAsync(new ParallelInterval(actions));

            // Integer halving, e.g. 999 gives 499, so the hunter appears midway through the revive
            // animation.
            var showDelay = _reviveAnimationProvider.GetReviveAnimationLength() / 2;

            _soundProvider.PlayReviveSound();
            
            await Task.WhenAll(
                ShowWithDelayAsync(showDelay, token),
                _reviveAnimationProvider.ShowReviveAnimationAsync(token)
            );
            
            // Reads the hunter that ShowWithDelayAsync put up, which is the top of the restored
            // stack.
            _soundProvider.PlayHunterReadySound(_currentHunter.Config.Id);
        }

        private AbstractIntervalAction GetAnimationWithDelay(AbstractNode scene, string state, int delay)
        {
            return new SequenceInterval(
                new DelayAction(delay),
                scene.GetAnimation(state));
        }

        private void AddToHolder(ISlot272Character character)
        {
            _characterHolder.Value.AddChild(character.Scene);
        }

        /// <summary>
        /// The holder is cleared whether or not a hunter was current.
        /// </summary>
        private void RemoveHunter()
        {
            if (_currentHunter != null)
            {
                _currentHunter.Character = null;
                _currentHunter = null;
            }

            _characterHolder.Value.RemoveAllChildren();            
        }        
    }    
}
