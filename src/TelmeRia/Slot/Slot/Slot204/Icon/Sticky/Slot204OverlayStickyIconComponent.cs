/*
 * Places overlay sticky-icon controls over one reel engine's symbols. On entering Stop or InitGame
 * the detector decides the outcome. If it reports active, a control is created for each index not
 * already stuck, positioned by symbol size, given a coin value and a state, and added under the
 * "sticky_icons_holder" node. Otherwise all controls are hidden and disposed. Initialize must run
 * before the subscribed handlers fire, because they use the paytable, bet manager and holder it
 * loads. StickyIcons is shared with subclasses, which may change which indexes stick and when
 * removal happens.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Common.Denomination;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.Slot.Slot204.Icon.Sticky.Control;
using Monosyne;
using ReelsEngine;
using Slots.Common.API.Model.Machine;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Utils;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot204.Icon.Sticky
{
    internal class Slot204OverlayStickyIconComponent<TControl> : MultiEngineStickyIconComponent where TControl : Slot204RegularStickyIconControl
    {
        /// <summary>
        /// Looked up on every access using the engine index given at construction.
        /// </summary>
        protected ReelEngine ReelEngine => MultiEnviroment.MultiReelEngines.ReelEngines[_engineIndex];
        protected IReelsConfig ReelConfig => ReelEngine.ReelConfig;
        private readonly int _engineIndex;
        private readonly IActivityEngineDetector _stickyDetector;
        /// <summary>
        /// Maps drawable ids to the state numbers passed to Show; ids missing from it fall back to
        /// a default in GetIconState.
        /// </summary>
        private readonly IReadOnlyDictionary<int, int> _jackpotIconStates;

        private readonly List<PaytableItem> _payTable = new List<PaytableItem>();
        private GameFeatureManager _betManager;
        private ContainerNode _stickyIconHolder;

        protected readonly IDictionary<IconIndex, TControl> StickyIcons = new Dictionary<IconIndex, TControl>();

        public Slot204OverlayStickyIconComponent(int regularEngineIndex, IReadOnlyDictionary<int, int> jackpotIconStates, IActivityEngineDetector stickyDetector) 
            : base()
        {
            _engineIndex = regularEngineIndex;
            _jackpotIconStates = jackpotIconStates;
            _stickyDetector = stickyDetector;
        }

        public override void Initialize()
        {
            base.Initialize();
            // The items are copied into a local list once, so prices use the paytable present at
            // initialization.
            _payTable.AddRange(MachineEnvironment.ResponseWrapper.GameResponse.payTable);
            _betManager = MachineEnvironment.BetManager;
            _stickyIconHolder = MachineEnvironment.SlotScene.FindById<ContainerNode>("sticky_icons_holder");
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // Both events re-run the detector, so icons are restored when the game starts as well
            // as after each spin stops.
            GameStateMachine.Stop.Entered += ConditionalStickIcons;
            GameStateMachine.InitGame.Entered += ConditionalStickIcons;
        }

        public override void Unsubscribe()
        {
            GameStateMachine.Stop.Entered -= ConditionalStickIcons;
            GameStateMachine.InitGame.Entered -= ConditionalStickIcons;
            base.Unsubscribe();
        }

        private void ConditionalStickIcons()
        {
            if (_stickyDetector.IsActive(CurrentResponse.ViewReels, CurrentResponse, PreviousResponse))
            {
                StickIcons();
            }
            else
            {
                // When the detector is inactive, every stuck icon is removed, so stickiness lasts
                // only while the detector keeps reporting active.
                UnstickIcons();
            }
        }

        private void StickIcons()
        {
            foreach (var stickyIndex in GetStickyIndexes())
            {
                // Indexes already stuck are skipped, so only new indexes in the list are added on
                // this call.
                if (StickyIcons.ContainsKey(stickyIndex))
                {
                    continue;
                }

                var stickyIcon = MachineEnvironment.SlotUiControlFactory.CreateAndInitialize<TControl>();
                stickyIcon.TransformModel.Position = GetStickyPosition(stickyIndex);
                stickyIcon.SetCoinsAmount(GetIconValue(stickyIndex.DrawableIndex));
                // Value and state are set before the control is added to the holder.
                stickyIcon.Show(GetIconState(stickyIndex.DrawableIndex));
                StickyIcons.Add(stickyIndex, stickyIcon);
                _stickyIconHolder.AddChild(stickyIcon);
            }
        }

        protected virtual IList<IconIndex> GetStickyIndexes()
        {
            // By default the indexes come from the response, limited by this engine's reel count.
            return CurrentResponse.FromStickyIndexes(ReelEngine.ReelConfig.ReelCount);
        }

        protected Vector2D GetStickyPosition(IconIndex index)
        {
            return new Vector2D(ReelConfig.SymbolSize.X * index.Reel,
                ReelConfig.SymbolSize.Y * index.Line);
        }

        private string GetIconValue(int iconId)
        {
            // The paytable price for the id is multiplied by the current feature value, so a price
            // of 5 and a value of 2 give 10, which is then shortened.
            return
                (DenominationHelper.GetIconPrice(_payTable, iconId) * _betManager.FeatureValue).ToShortenedString();
        }

        protected virtual int GetIconState(int iconId)
        {
            // An id that is not in the map gets state 3, so Show posts the Show state with suffix
            // 3.
            return _jackpotIconStates.TryGetValue(iconId, out var state) ? state : 3;
        }

        protected virtual void UnstickIcons()
        {
            // Detaches this method from the Stop event in case it was attached there.
            GameStateMachine.Stop.Entered -= UnstickIcons;

            StickyIcons.Values.ForEach(stickyIcon =>
            {
                stickyIcon.Hide();
                stickyIcon.RemoveFromParentAndDispose();
            });
            // Cleared after disposal so that later StickIcons calls create new controls for the
            // same indexes.
            StickyIcons.Clear();
        }

        public override void Dispose()
        {
            // Removes and disposes every remaining control before the base cleanup.
            UnstickIcons();
            base.Dispose();
        }
    }
}
