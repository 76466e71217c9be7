/*
 * Keeps the regular reel engine and the respin engines' icons in step. PrepareEnumerator picks the
 * respin enumerators whose positions are listed in the config, casts the regular one, and restores
 * state from the start-game response. On each request, it enables reel replacing when the current
 * response contains the respin card icon; during respins it also initializes or updates the
 * transition controller from the game stage. On a reel stop during respins, it re-initializes the
 * controller and pushes its current icon ids into every respin enumerator.
 * CardsLandedOnPositionEvent stamps the static card icon onto cells, and ClearReSpinsReelsEvent
 * fills the respin engines with the empty icon.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.Slot199;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot199.Controllers;
using Monosyne.Entities;
using Monosyne.Ext.Utils;
using ReelsEngine.Components;
using Slots.Common;
using Slots.Common.Utils;
using IEvent = Slots.Common.IEvent;

namespace TelmeRia.Slot.Slot.Slot199.Components
{
    internal class Slot199IconEnumeratorComponent : MultiEngineIconEnumeratorComponent, IListener<CardsLandedOnPositionEvent>, IListener<ClearReSpinsReelsEvent>
    {
        /// <summary>
        /// Row line of the regular view is served by the reel engine at index line + 1.
        /// </summary>
        private const int ReelEngineOffset = 1;
        private readonly Slot199Config _config;
        private readonly Slot199IconsTransitionController _transitionController;
        private Slot199RegularIconEnumerator _regularIconEnumerator;
        private IList<Slot199ReSpinIconEnumerator> _reSpinIconEnumerators;

        public Slot199IconEnumeratorComponent(Slot199Config config, Slot199IconsTransitionController transitionController)
        {
            _config = config;
            _transitionController = transitionController;
        }

        protected override void PrepareEnumerator()
        {
            // Where with an index keeps the enumerators whose position is listed in
            // ReSpinsEngineIndexes; Cast throws InvalidCastException if any kept one is not a
            // Slot199ReSpinIconEnumerator.
            _reSpinIconEnumerators = _iconEnumerators
                .Where((enumerator, idx) => _config.ReSpins.ReSpinsEngineIndexes.Contains(idx))
                .Cast<Slot199ReSpinIconEnumerator>()
                .ToList();
            // The direct cast likewise throws if the enumerator at the regular index has another
            // type.
            _regularIconEnumerator =
                (Slot199RegularIconEnumerator) _iconEnumerators[_config.RegularEngineIndex];
            // The restore runs before base.PrepareEnumerator, so the respin enumerators already
            // hold the controller's icon ids.
            RestoreState(MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse);
            base.PrepareEnumerator();
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // Registers for the two Handle methods below; the registration is removed again in
            // Unsubscribe.
            MachineEnvironment.EventAggregator.AddListener(this);
            GameStateMachine.Stop.Entered += OnSlotStoped;
            GameStateMachine.MakeRequest.ParamedEntered += OnRequestEntered;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.ParamedEntered -= OnRequestEntered;
                GameStateMachine.Stop.Entered -= OnSlotStoped;
            }
            MachineEnvironment.EventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        private void OnRequestEntered(SpinResponse current, SpinResponse previous)
        {
            // Set on every request, including non-respin ones, from whether any respin card icon
            // is found.
            _regularIconEnumerator.EnableReelReplacing =
                CurrentResponse.FindIcons(_config.Regular.ReSpinCardId).Count > 0;

            if (current.ReSpinCount <= 0)
            {
                return;
            }

            // The first respin request only initializes the controller with the stage; later
            // requests try to update it.
            if (!_transitionController.IsInit)
            {
                _transitionController.Init(current.GameStage);
                return;
            }

            _transitionController.TryUpdateCurrentIconState(current.GameStage);
        }

        private void OnSlotStoped()
        {
            if (CurrentResponse.ReSpinCount <= 0)
            {
                return;
            }

            // Each reel stop during respins resets the controller to the current stage before icon
            // ids are pushed to the enumerators.
            _transitionController.Init(CurrentResponse.GameStage);
            ReplaceFakeReelsOnReSpin();
        }

        private void RestoreState(SpinResponse response)
        {
            _transitionController.Init(response.GameStage);
            ReplaceFakeReelsOnReSpin();
        }

        private void ReplaceFakeReelsOnReSpin()
        {
            _reSpinIconEnumerators.ForEach(i =>
            {
                // Every respin enumerator receives the same current icon ids.
                i.SetSwitchIconsParams(_transitionController.CurrentIconsId);
            });
            SetSpinnedReels(_multiRegularSpinReels);
        }

        protected override System.Func<int, int> GetIconsRandomFunc(int index)
        {
            // Filler icons for the regular engine are random ids from the range between
            // ScatterIconId and RegularReSpinIconId; every other engine always gets the empty
            // icon.
            return i => index == _config.RegularEngineIndex
                ? RandomUtils.Next(_config.Regular.ScatterIconId, _config.ReSpins.RegularReSpinIconId)
                : _config.ReSpins.EmptyIconId;
        }

        public void Handle(ClearReSpinsReelsEvent message)
        {
            SetLineIcons();
        }

        public void Handle(CardsLandedOnPositionEvent message)
        {
            SwapIcons(message.LandedCards);
        }

        private void SetLineIcons()
        {
            // SetLineIcon clears the whole reel of engine line + 1, and it is called once per view
            // cell.
            CurrentResponse.ViewReels.For((reels, reel, line) => { SetLineIcon(reel, line, _config.ReSpins.EmptyIconId); });
        }

        private void SwapIcons(IList<int> icons)
        {
            CurrentResponse.ViewReels.For((reels, reel, line) =>
            {
                SwapIcon(reel, line, reels[reel][line], _config.ReSpins.CardStaticIconId, icons);
            });
        }

        private void SwapIcon(int reel, int line, int sourceIconId, int defaultIconsToSwap,
            IList<int> iconsToSwap = null)
        {
            // With a non-empty list, only cells whose icon appears in it are swapped; a null or
            // empty list swaps every cell.
            if (iconsToSwap != null && iconsToSwap.Count > 0 && !iconsToSwap.Contains(sourceIconId))
            {
                return;
            }

            // The drawable component index is read from the respin engine for this row, while the
            // entity is taken from MachineEnvironment.ReelEngine at (reel, line); the
            // null-conditional skips cells with no stopped entity.
            var replacementIndex = _multiEnvironment.MultiReelEngines.ReelEngines[line + ReelEngineOffset]
                .EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            MachineEnvironment.ReelEngine.GetStopedEntity(reel, line)
                ?.Set(replacementIndex, defaultIconsToSwap);
        }

        private void SetLineIcon(int reel, int line, int iconId)
        {
            var reelEngine = _multiEnvironment.MultiReelEngines.ReelEngines[line + ReelEngineOffset];
            var replacementIndex = reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            // Walks positions 0, 1, 2 and onward until GetStopedEntity returns null, so it covers
            // however many stopped entities the reel holds.
            var stopedEntity = reelEngine.GetStopedEntity(reel, 0);
            var i = 0;
            while (stopedEntity != null)
            {
                stopedEntity.Set(replacementIndex, iconId);
                stopedEntity = reelEngine.GetStopedEntity(reel, ++i);
            }
        }

    }
}
