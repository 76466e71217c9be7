/*
 * Keeps one monster character in the scene's monsterHolder node and plays its battle animations.
 * ShowAsync replaces the current monster only when the requested icon differs. It creates the
 * character through Slot272CharacterFactory and runs the entrance, indicator show, indicator value
 * and sticky-icon highlight together before idling. WinAsync and LoseAsync animate the current
 * monster, so each needs a prior ShowAsync. LoseAsync and HideAsync clear the monster, and
 * FakeReels reads the current monster's config.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot272.Battle.Factory;
using TelmeRia.Slot.Slot.Slot272.Battle.StickyIcons;
using TelmeRia.Slot.Slot.Slot272.Battle.Ui;
using TelmeRia.Slot.Slot.Slot272.Config.Battle;
using Monosyne;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot272.Battle.Providers
{
    internal class Slot272MonsterProvider
    {
        /// <summary>
        /// Needs a current monster. Reading it before any ShowAsync, or after HideAsync or
        /// LoseAsync, dereferences null.
        /// </summary>
        public IList<IList<int>> FakeReels => _currentMonster.Config.FakeReels;

        private readonly ISlot272BattleConfig _battleConfig;
        private readonly Slot272CharacterFactory _characterFactory;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly ISlot272StickyController _stickyController;
        private readonly Slot272LoseAnimationProvider _loseAnimationProvider;
        private readonly Slot272MonsterIndicatorAnimator _indicatorAnimator;
        private readonly Lazy<AbstractNode> _characterHolder;
        private Slot272MonsterInfo _currentMonster;

        public Slot272MonsterProvider(ISlot272BattleConfig battleConfig,
                                      Slot272CharacterFactory characterFactory,
                                      ISlotSceneProvider slotSceneProvider,
                                      ISlot272StickyController stickyController,
                                      Slot272LoseAnimationProvider loseAnimationProvider,
                                      Slot272MonsterIndicatorAnimator indicatorAnimator)
        {
            _battleConfig = battleConfig;
            _characterFactory = characterFactory;
            _slotSceneProvider = slotSceneProvider;
            _stickyController = stickyController;
            _loseAnimationProvider = loseAnimationProvider;
            _indicatorAnimator = indicatorAnimator;

            _characterHolder = new Lazy<AbstractNode>(() => _slotSceneProvider.SlotScene.FindById<AbstractNode>("monsterHolder"));
        }

        public async Task ShowAsync(int iconId, double prize, CancellationToken token)
        {
            // When the same icon is already shown, nothing happens and the new prize is not
            // displayed. With no monster, the null-conditional yields null, which never equals an
            // int, so a monster is created.
            if (_currentMonster?.Config.IconId != iconId)
            {
                RemoveMonster();
                // First throws InvalidOperationException when no config has this icon id, and by
                // then the old monster is already removed.
                var config = _battleConfig.Monsters.First(x => x.IconId == iconId);
                var character = await _characterFactory.CreateMonsterAsync(config, token);
                // The info is set before the animations are awaited. A repeated call with the same
                // icon during those animations therefore returns at once.
                _currentMonster = new Slot272MonsterInfo(config, character);
                AddToHolder(character);

                await Task.WhenAll
                (
                    _currentMonster.Character.ShowAsync(token),
                    _indicatorAnimator.ShowIndicatorAsync(token),
                    _indicatorAnimator.ShowIndicatorValueAsync(config.Id, prize, token),
                    _stickyController.HighlightIconAsync(iconId, token)
                );
                await _currentMonster.Character.IdleAsync(token);
            }
        }

        public Task HideAsync(CancellationToken token)
        {
            // The monster leaves immediately with no lose animation, and only the indicator hide
            // is returned to await.
            RemoveMonster();
            return _indicatorAnimator.HideIndicatorAsync(token);
        }

        public async Task WinAsync(CancellationToken token)
        {
            await _currentMonster.Character.WinAsync(token);
            await _currentMonster.Character.IdleAsync(token);
        }

        public async Task LoseAsync(CancellationToken token)
        {
            await Task.WhenAll
            (
                _loseAnimationProvider.MonsterLoseAsync(token),
                _currentMonster.Character.LoseAsync(token)
            );
            // The value hides before the indicator itself, and both wait until the monster's lose
            // animation and the shared lose animation have both finished.
            await _indicatorAnimator.HideIndicatorValueAsync(token);
            await _indicatorAnimator.HideIndicatorAsync(token);
            // Removal comes last, so the character stays in the holder through every lose and
            // indicator animation.
            RemoveMonster();
        }

        private void AddToHolder(ISlot272Character character)
        {
            _characterHolder.Value.AddChild(character.Scene);
        }

        private void RemoveMonster()
        {
            _currentMonster = null;
            // Clears every child of the holder, not only this monster's scene, so anything else
            // placed there is removed too.
            _characterHolder.Value.RemoveAllChildren();
        }
    }
}
