/*
 * Drives the collectible prize header shown in the collectible free-spin mode, on top of the
 * inherited sticky wild behaviour. At game init the pay table prizes become CollectibleItem
 * entries, each mapping a sticky icon count to a header node position. On Start or on free-spin
 * recovery the header gets its prize texts, lights position 0 and is shown. When a free spin is
 * entered, the item for the current number of sticky indexes is lit; the end of free spins dims it
 * and hides the header. _currentHighlightedIndex tracks the lit node, and -1 means none.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Anticipators;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using TelmeRia.Slot.Slot.Slot129;

namespace TelmeRia.Slot.Slot.Slot134.Collectible
{
    class Slot134CollectibleComponent : Slot129StickyWildComponent, IListener<Start>
    {
        /// <summary>
        /// Id of the header node; its child nodes are named from it with an underscore and a
        /// position, for example collectable_2.
        /// </summary>
        private const string CollectibleHolderId = "collectable";
        private readonly Slot134CollectibleHelper _collectibleHelper;
        private ControlNode _collectibleHolder;
        private IList<CollectibleItem> _collectibleItems;
        private int _currentHighlightedIndex;
        /// <summary>
        /// Duration in milliseconds of the sticky icon animation, used as the delay before the
        /// scatter-to-free-spin transition.
        /// </summary>
        private int _animDuration;

        public Slot134CollectibleComponent(Slot134CollectibleHelper helper)
            : base(helper)
        {
            _collectibleHelper = helper;
        }

        public override void Load(LoadContext context)
        {
            base.Load(context);
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void OnGameSceneLoaded(GameComponent scene)
        {
            base.OnGameSceneLoaded(scene);
            _collectibleHolder = scene.FindById<ControlNode>(CollectibleHolderId);
        }

        public override void Subscribe()
        {
            GameStateMachine.InitGame.ParamedEntered += InitGameParamedEntered;
            GameStateMachine.FreeSpin.ParamedEntering += FreeSpinParamedEntering;
            GameStateMachine.ScatterToFreeSpin.SetLazyAnimation(GetScatterDelayAction);
            GameStateMachine.FreeSpinRecovery.ParamedEntered += FreeSpinRecoveryParamedEntered;
            GameStateMachine.EndOfFreeSpins.ParamedEntering += EndFreeSpin;
        }

        public override void Initialize()
        {
            base.Initialize();
            // Takes the duration of the action the sticky icon stores under an empty key,
            // truncated to an int.
            _animDuration = (int) MachineEnvironment.IconModel.Icon(_helper.StickyIconIndex, true).
                    GetActions()[string.Empty].DurationInMilliseconds;
        }

        public override void Unload(LoadContext context)
        {
            MachineEnvironment.EventAggregator.RemoveListener(this);
            base.Unload(context);
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.ParamedEntered -= InitGameParamedEntered;
                GameStateMachine.FreeSpin.ParamedEntering -= FreeSpinParamedEntering;
                GameStateMachine.FreeSpinRecovery.ParamedEntered -= FreeSpinRecoveryParamedEntered;
                GameStateMachine.EndOfFreeSpins.ParamedEntering -= EndFreeSpin;
            }
        }

        #region Event Handler

        private void InitGameParamedEntered(SpinResponse current, SpinResponse previous)
        {
            var collectablePaytableItem = MachineEnvironment.ResponseWrapper.GameResponse.payTable[21];
            // The list is rebuilt on every init, so a missing or empty prize list leaves no items
            // and later highlight lookups find nothing.
            _collectibleItems = new List<CollectibleItem>();
            if (collectablePaytableItem.prizes == null || collectablePaytableItem.prizes.Count == 0)
            {
                return;
            }

            InitCollectibleItems(collectablePaytableItem.prizes.Select(prize => (int)prize));
        }

        private void FreeSpinParamedEntering(SpinResponse current, SpinResponse previous)
        {
            // The request step and the highlight run only while sticking is active for this pair
            // of responses.
            if (!IsStickingActive(current, previous))
                return;
            MakeRequestOnParamedEntering(current, previous);
            HighlightItem(current.StickyIndexes);
        }

        private AbstractIntervalAction GetScatterDelayAction(SpinResponse current, SpinResponse previous)
        {
            // Gives a zero-length delay when sticking is inactive; otherwise the transition waits
            // one sticky icon animation.
            if (!IsStickingActive(current, previous))
                return new EmptyIntervalAction();
            return new EmptyIntervalAction(_animDuration);
        }

        #endregion

        public void Handle(Start e)
        {
            // The Start event carries no response, so the mode is read from the Stop state's
            // current response; this relies on items built at game init.
            var response = GameStateMachine.Stop.CurrentResponse;
            if (!_collectibleHelper.IsCollectibleMode(response)) return;
            InitCollectibleHeader();
        }

        protected override void FreeSpinRecoveryParamedEntered(SpinResponse current, SpinResponse previous)
        {
            // Recovery rebuilds the header and lights the restored sticky count before the base
            // recovery handling runs.
            if (!_collectibleHelper.IsCollectibleMode(current)) return;
            InitCollectibleHeader();
            HighlightItem(current.StickyIndexes);
            base.FreeSpinRecoveryParamedEntered(current, previous);
        }

        protected override void EndFreeSpin(SpinResponse current, SpinResponse previous)
        {
            // Outside an active collectible mode the base handling is skipped too; otherwise the
            // lit node is dimmed, which resets the tracker to -1, and the header is hidden.
            if (!_helper.IsActive(current)) return;
            base.EndFreeSpin(current, previous);
            DimItem(_currentHighlightedIndex);
            _collectibleHolder.PostStateMachineEvent("hide");
        }
        
        #region Animations

        private void InitCollectibleItems(IEnumerable<int> prizes)
        {
            // Represent distinct {index, prize} pair with position on holder.
            var collectibles = prizes.Select((item, index) => new {Index = index + 1, Prize = item})
                .GroupBy(item => item.Prize).OrderBy(item => item.Key);
            int sceneIndex = 0;
            foreach (var collectible in collectibles)
            {
                foreach (var collectibleItem in collectible)
                {
                    _collectibleItems.Add(new CollectibleItem
                    {
                        Index = collectibleItem.Index,
                        SceneIndex = sceneIndex,
                        Prize = collectibleItem.Prize
                    });
                }
                sceneIndex++;
            }

            // The prize list is non-empty here, so an item with Index 1 always exists; a count of
            // zero reuses its node and prize.
            var firstItem = _collectibleItems.First(item => item.Index == 1);
            // For collectible item with default win prize (index = 0)
            _collectibleItems.Add(new CollectibleItem
            {
                Index = 0,
                SceneIndex = firstItem.SceneIndex,
                Prize = firstItem.Prize
            });
        }

        private void InitCollectibleHeader()
        {
            SetCollectiblePrizes();
            // Lights node position 0, the lowest prize, which need not be the node for zero sticky
            // icons.
            HighlightItem(0);
            _collectibleHolder.PostStateMachineEvent("show");
        }

        private void SetCollectiblePrizes()
        {
            // Distinct sorted prizes get positions 0, 1, 2 and so on, matching the SceneIndex
            // ranks from InitCollectibleItems.
            var prizes = _collectibleItems.Select(item => item.Prize).
                Distinct().OrderBy(item => item).Select((item, index) => new {Index = index, Prize = item});

            // Shown values are prizes times the bet manager's feature value; for example, 20 with
            // a value of 5 shows 100.
            var multiplier = MachineEnvironment.BetManager.FeatureValue;
            foreach (var prize in prizes)
            {
                _collectibleHolder.FindById<ControlNode>(string.Format("{0}_{1}", CollectibleHolderId, prize.Index)).
                    FindById<BitmapTextNode>("text").TextRenderer.Text = (prize.Prize * multiplier).ToCommaSeparatedString();
            }
        }

        private void HighlightItem(IEnumerable<int> restoredIconsIndexes)
        {
            // A null index list counts as zero sticky icons.
            var iconsCount = restoredIconsIndexes != null ? restoredIconsIndexes.Count() : 0;
            var item = _collectibleItems.FirstOrDefault(it => it.Index == iconsCount);
            // Returns early when no item covers the count or its node is already lit, so the anim
            // state is not restarted.
            if (item == null || _currentHighlightedIndex == item.SceneIndex) return;
            HighlightItem(item.SceneIndex);
        }

        private void HighlightItem(int index)
        {
            // Dimming first resets the tracker to -1; the new position is then recorded even if no
            // node with that id exists.
            DimItem(_currentHighlightedIndex);
            _currentHighlightedIndex = index;
            var item = _collectibleHolder.FindById<ControlNode>(string.Format("{0}_{1}", CollectibleHolderId, index));
            if (item == null) return;
            item.PostStateMachineEvent("anim");
        }

        private void DimItem(int index)
        {
            var item = _collectibleHolder.FindById<ControlNode>(string.Format("{0}_{1}", CollectibleHolderId, index));
            if (item != null)
                item.PostStateMachineEvent("default");
            _currentHighlightedIndex = -1;
        }

        #endregion
    }
}
