/*
 * Sets icons on the main reel engine and on the per-line respin engines for the lock-it-link
 * feature. On the feature Start, and once at game init when the response has STACKED_ICONS, each
 * view cell is mapped to an icon. Special icons become the replace icon and anything else becomes
 * the empty icon, written into every stopped entity of that reel on the line's respin engine. At
 * init during plain respins with sticky cells, special icons on the main reels outside the sticky
 * set are overwritten with random regular icons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.Components.LockItLink.Events;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.MultiEngine;
using Monosyne.Ext;
using ReelsEngine.Components;
using Slots.Common;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot190
{
    class Slot190IconEnumeratorComponent : MultiEngineIconEnumeratorComponent,  
        IListener<LockItLinkEvents.Start>
    {
        private readonly int _regularIconMaxIndex;
        private readonly int _specialIconsReplaceIconId;
        private readonly int _emptyIconId;
        private readonly IList<int> _specialIcons;

        private readonly int ReelEngineOffset = 1;

        public Slot190IconEnumeratorComponent(int regularIconMaxIndex, IList<int> specialIcons, int nonRegularReplaceIconid, int emptyIconId) : base()
        {
            _regularIconMaxIndex = regularIconMaxIndex;
            // The special icon list is copied, so later changes to the caller's list have no
            // effect here.
            _specialIcons = new List<int>(specialIcons);
            _specialIconsReplaceIconId = nonRegularReplaceIconid;
            _emptyIconId = emptyIconId;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.Entered += ConditionalRecovery;

            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.EventAggregator.RemoveListener(this);
            GameStateMachine.InitGame.Entered -= ConditionalRecovery;
            base.Unsubscribe();
        }

        private void ConditionalRecovery()
        {
            // Unhooks itself so recovery runs only on the first entry into InitGame.
            GameStateMachine.InitGame.Entered -= ConditionalRecovery;
            ConditionalRecoveryLockItLink();
            ConditionalReplaceNonStackedIcons();
        }

        private void ConditionalRecoveryLockItLink()
        {
            if (!CurrentResponse.IsFeatureExists("STACKED_ICONS")) return;

            CurrentResponse.ViewReels.For((viewReels, reel, line) =>
            {
                // Each line's respin engine gets the replace icon for its view cell on every
                // stopped entity of the reel.
                SetLineIcon(reel, line, GetReplaceIcon(viewReels[reel][line]));
            });
        }

        private void ConditionalReplaceNonStackedIcons()
        {
            // Skipped when no respins remain, when the stacked feature is present and was handled
            // above, or when there are no sticky indexes.
            if (CurrentResponse.ReSpinCount <= 0 || CurrentResponse.IsFeatureExists("STACKED_ICONS") || CurrentResponse.StickyIndexes.IsNullOrEmpty())
            {
                return;
            }

            var mainReelEngine = MachineEnvironment.ReelEngine;
            var lockItLinkIndex = mainReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            foreach (var specialItem in CurrentResponse.FindIcons(_specialIcons.ToArray()))
            {
                int reelState = mainReelEngine.ReelConfig.ReelCount*specialItem.Line + specialItem.Reel;
                
                if (!CurrentResponse.StickyIndexes.Contains(reelState))
                {
                    var entity = MachineEnvironment.ReelEngine.GetStopedEntity(specialItem.Reel, specialItem.Line);
                    // The override ignores both the index and the argument, so this yields a
                    // random regular icon in [1, _regularIconMaxIndex).
                    var replaceIconId = GetIconsRandomFunc(0)(0);
                    entity.Set(lockItLinkIndex, replaceIconId);
                }
            }
        }

        private int GetReplaceIcon(int sourceIconId)
        {
            // A special icon maps to the replace icon; any other id, regular ones included, maps
            // to the empty icon.
            return !_specialIcons.Contains(sourceIconId)
                ? _emptyIconId
                : _specialIconsReplaceIconId;
        }

        protected override Func<int, int> GetIconsRandomFunc(int index)
        {
            // Random.Next excludes the upper bound, so with a max index of 12 the ids 1 through 11
            // can come out. The same func is returned for every engine index.
            return (int i) => Random.Next(1, _regularIconMaxIndex);
        }

        public void Handle(LockItLinkEvents.Start message)
        {
            SetLineIcons();
        }

        private void SetLineIcons()
        {
            CurrentResponse.ViewReels.For((reels, reel, line) =>
            {
                SetLineIcon(reel, line, GetReplaceIcon(reels[reel][line]));
            });
        }

        private void SetLineIcon(int reel, int line, int iconId)
        {
            var engine = _multiEnvironment.MultiReelEngines.ReelEngines[line + ReelEngineOffset];
            var lockItLinkIndex = engine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);

            Monosyne.Entities.Entity entity;
            var position = 0;
            // Walks positions from 0 until GetStopedEntity returns null, so every stopped entity
            // of the reel gets the icon, not just the view cell's row.
            while ((entity = engine.GetStopedEntity(reel, position++)) != null)
            {
                entity.Set(lockItLinkIndex, iconId);
            }
        }
    }
}
