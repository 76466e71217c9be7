/*
 * Places sticky monster icons on reel holders and drives their poster animations during a battle.
 * Icons arrive two ways: ShowInitialIconsAsync loads the monsters found among the interactor's
 * initial icons, and OnEngineStopped loads one alive monster each time the engine stops. Both
 * paths add to the shared _stickedIcons list. ToSmallAsync, HighlightIconAsync and
 * ShowIconPriceAsync find icons in that list by IconId, so an icon must be loaded before these
 * calls address it. UnStickIcons disposes every tracked scene, and Dispose detaches the event
 * handler that the constructor attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Slot.Slot.Slot272.Battle.Sound;
using TelmeRia.Slot.Slot.Slot272.Battle.StickyIcons.EngineInteractor;
using TelmeRia.Slot.Slot.Slot272.Battle.StickyIcons.StickyLoader;
using TelmeRia.Slot.Slot.Slot272.Config.Battle;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot272.Battle.StickyIcons
{
    internal class Slot272StickyController : ISlot272StickyController, IDisposable
    {
        private readonly ISlot272BattleConfig _battleConfig;
        private readonly Slot272EngineInteractor _engineInteractor;
        private readonly Slot272StickyLoader _stickyLoader;
        private readonly Slot272BattleSoundProvider _soundProvider;
        private readonly IStartGameResponseProvider _startGameResponseProvider;
        private readonly IBetManagerProvider _betManagerProvider;

        /// <summary>
        /// These are the two values SetDrawOrder assigns: 100 to the highlighted icon and 0 to
        /// every other tracked icon.
        /// </summary>
        private const int UpperIconDrawOrder = 100;
        private const int LowerIconDrawOrder = 0;

        /// <summary>
        /// Holds every icon attached to a holder by either loading path. Lookups by IconId take the
        /// first match, and only UnStickIcons empties the list.
        /// </summary>
        private readonly List<Slot272StickedIcon> _stickedIcons = new();

        public Slot272StickyController
        (
            ISlot272BattleConfig battleConfig,
            Slot272EngineInteractor engineInteractor,
            Slot272StickyLoader stickyLoader,
            Slot272BattleSoundProvider soundProvider,
            IStartGameResponseProvider startGameResponseProvider,
            IBetManagerProvider betManagerProvider
        )
        {
            _battleConfig = battleConfig;
            _engineInteractor = engineInteractor;
            _stickyLoader = stickyLoader;
            _soundProvider = soundProvider;
            _startGameResponseProvider = startGameResponseProvider;
            _betManagerProvider = betManagerProvider;

            // Subscribing here ties the handler to this instance's lifetime, so Dispose must run
            // to detach it.
            _engineInteractor.EngineStopped += OnEngineStopped;
        }

        public async Task ShowInitialIconsAsync(CancellationToken token)
        {
            // Only monster icons get a sticky poster. If none are found, nothing is loaded and the
            // method returns at once.
            var monsterDescriptors = _engineInteractor.InitialIcons
                .Where(x => _battleConfig.IsMonster(x.IconId))
                .ToList();

            if (monsterDescriptors.Count == 0)
                return;

            // If loading is cancelled, the loader returns an empty list rather than throwing, so
            // the loop, AddRange and Task.WhenAll below all run over nothing.
            var stickedIcons = await _stickyLoader.LoadStickyObjectsAsync(monsterDescriptors, token);
            // These are deferred queries, evaluated only when the animations below start, which is
            // after MonsterId has been set. An icon that is neither alive nor dead gets only its
            // poster animation.
            var aliveMonsters = stickedIcons.Where(x => _battleConfig.IsAliveMonster(x.IconId));
            var deadMonsters = stickedIcons.Where(x => _battleConfig.IsDeadMonster(x.IconId));
            var betValue = _betManagerProvider.BetManager.TotalFeatureValue;

            foreach (var icon in stickedIcons)
            {
                var iconValue = _startGameResponseProvider.Response.GetIconPrice(icon.IconId);

                // The shown price is the response's price for this icon id times the bet's feature
                // value. For example, a price of 5 and a value of 2 show 10.
                icon.IconScene.SetPrice(iconValue * betValue);
                icon.Holder.AddChild(icon.IconScene);

                // A monster entry is matched on either its alive or its dead icon id, so dead
                // icons resolve to the same monster. First throws if neither id matches any entry.
                icon.MonsterId = _battleConfig.Monsters.First
                (
                    x => x.IconId == icon.IconId || x.DeadIconId == icon.IconId
                ).Id;
            }

            // Tracked as soon as they are attached, so UnStickIcons disposes them even when the
            // animations below are cancelled.
            _stickedIcons.AddRange(stickedIcons);

            // All three groups run at once: every icon selects its poster, alive icons play the
            // plain small state, and dead icons play small-with-price.
            await Task.WhenAll
            (
                Task.WhenAll(stickedIcons.Select(x => x.IconScene.SetMonsterIdAsync(x.MonsterId, token))),
                Task.WhenAll(aliveMonsters.Select(x => x.IconScene.ShowSmallAsync(token))),
                Task.WhenAll(deadMonsters.Select(x => x.IconScene.ShowSmallWithPriceAsync(token)))
            );
        }

        /// <summary>
        /// This handler returns void, so nothing awaits it. It ignores everything except alive
        /// monsters and adds one icon per stop.
        /// </summary>
        private async void OnEngineStopped(Slot272IconDescriptor descriptor, CancellationToken token)
        {
            if (!_battleConfig.IsAliveMonster(descriptor.IconId))
                return;

            // Cancellation at any await inside ends the handler quietly. An icon already added
            // stays tracked, so UnStickIcons still disposes it.
            try
            {
                var icon = await _stickyLoader.LoadStickyObjectAsync(descriptor, token);

                icon.Holder.AddChild(icon.IconScene);
                // Tracked as soon as it is attached, so UnStickIcons disposes it even when its
                // appear below is cancelled.
                _stickedIcons.Add(icon);

                // Only IconId is compared here, because the guard at the top lets through alive
                // monsters only.
                icon.MonsterId = _battleConfig.Monsters
                    .First(x => x.IconId == icon.IconId).Id;

                await icon.IconScene.SetMonsterIdAsync(icon.MonsterId, token);

                // The appear sound starts after the poster is chosen and just before the appear
                // animation plays.
                _soundProvider.PlayPosterAppearSound();

                await icon.IconScene.AppearAsync(token);
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Shrinks every tracked icon except those whose id equals exceptIconId, all in parallel.
        /// With no icons tracked, the returned task is already complete.
        /// </summary>
        public Task ToSmallAsync(int exceptIconId, CancellationToken token)
        {
            return Task.WhenAll(_stickedIcons.Where(x => x.IconId != exceptIconId).Select(x => x.IconScene.ToSmallAsync(token)));
        }

        /// <summary>
        /// Raises the icon's draw order before it is highlighted. First throws
        /// InvalidOperationException if no tracked icon has this id.
        /// </summary>
        public Task HighlightIconAsync(int iconId, CancellationToken token)
        {
            SetDrawOrder(iconId);

            return _stickedIcons.First(x => x.IconId == iconId).IconScene.HighlightAsync(token);
        }

        /// <summary>
        /// Recomputes the price from the current bet and response, then plays the price appearance
        /// and the shrink one after the other.
        /// </summary>
        public async Task ShowIconPriceAsync(int iconId, CancellationToken token)
        {
            var betValue = _betManagerProvider.BetManager.TotalFeatureValue;
            var iconValue = _startGameResponseProvider.Response.GetIconPrice(iconId);

            var icon = _stickedIcons.First(x => x.IconId == iconId);

            icon.IconScene.SetPrice(iconValue * betValue);

            await icon.IconScene.PriceAppearAsync(token);
            await icon.IconScene.ToSmallAsync(token);
        }

        /// <summary>
        /// Every icon with the id gets UpperIconDrawOrder and every other icon gets
        /// LowerIconDrawOrder, so the raise from an earlier highlight is reset.
        /// </summary>
        private void SetDrawOrder(int iconId)
        {
            _stickedIcons.Where(x => x.IconId == iconId).ForEach
            (
                x =>
                {
                    x.IconScene.DrawOrder = UpperIconDrawOrder;
                }
            );

            _stickedIcons.Where(x => x.IconId != iconId).ForEach
            (
                x =>
                {
                    x.IconScene.DrawOrder = LowerIconDrawOrder;
                }
            );
        }

        /// <summary>
        /// Disposes each scene first and then empties the list, so later lookups see no icons.
        /// </summary>
        public void UnStickIcons()
        {
            _stickedIcons.ForEach(x => x.IconScene.RemoveFromParentAndDispose());
            _stickedIcons.Clear();
        }

        /// <summary>
        /// Only the handler is detached. Tracked icons stay attached until UnStickIcons is called.
        /// </summary>
        public void Dispose()
        {
            _engineInteractor.EngineStopped -= OnEngineStopped;
        }
    }
}
