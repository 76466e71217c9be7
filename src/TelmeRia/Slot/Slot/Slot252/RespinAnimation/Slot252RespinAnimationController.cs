/*
 * Drives respin visuals: it builds parallel show, hide and unlock animations for numbered zone
 * lock nodes in the slot scene. Each show or unlock animation also runs a step that turns
 * black-pearl replacement on for the chosen zone's icon enumerators and off for all others. It
 * shows a mega jackpot popup for each configured progressive id with a positive win. It can also
 * fill the regular engine's stopped cells with random regular icons. Scene lookups are lazy and
 * happen on the first animation request, so the scene must be loaded by then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot252.DataProviders.Mappings;
using TelmeRia.Slot.Slot.Slot252.Extensions;
using TelmeRia.Slot.Slot.Slot252.IconEnumerator;
using TelmeRia.Slot.Slot.Slot252.Popups;
using TelmeRia.Slot.SlotCommon.Slot252;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using ReelsEngine.Components;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot252.RespinAnimation
{
    internal class Slot252RespinAnimationController : ISlot252RespinAnimationController
    {
        private readonly Slot252Config _slotConfig;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly IBetManagerProvider _betManagerProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IMultiReelEngine _multiReelEngine;
        private readonly ISlot252PopupController _popupController;
        private readonly ISlot252MappingsDataProvider _dataProvider;

        private readonly Lazy<AbstractNode> _respinAppearAnimation;
        private readonly Lazy<IReadOnlyDictionary<int, AbstractNode>> _lockedZonesAnimations;

        private const string ZoneLockPattern = "locked_reel_{0}";
        /// <summary>
        /// Read from the bet manager on each access and passed into GetMegaJackpotWin.
        /// </summary>
        private long TotalBet => _betManagerProvider.BetManager.TotalFeatureValue;

        public Slot252RespinAnimationController(Slot252Config slotConfig, ISlotSceneProvider slotSceneProvider,
            IBetManagerProvider betManagerProvider, IResponseProvider<SpinResponse> responseProvider,
            IMultiReelEngine multiReelEngine, ISlot252PopupController popupController,
            ISlot252MappingsDataProvider dataProvider)
        {
            _slotConfig = slotConfig;
            _slotSceneProvider = slotSceneProvider;
            _betManagerProvider = betManagerProvider;
            _responseProvider = responseProvider;
            _multiReelEngine = multiReelEngine;
            _popupController = popupController;
            _dataProvider = dataProvider;

            _respinAppearAnimation = new Lazy<AbstractNode>(GetRespinAppearAnimation);
            _lockedZonesAnimations = new Lazy<IReadOnlyDictionary<int, AbstractNode>>(GetLockedZonesAnimations);
        }

        private AbstractNode GetRespinAppearAnimation() =>
            _slotSceneProvider.SlotScene.FindById<AbstractNode>("respin_appear");

        /// <summary>
        /// Ids are handed out one by one from RespinFirstLockedZoneId in the order FindAllByPattern
        /// returns the nodes; with first id 3 and three nodes found, the keys are 3, 4 and 5.
        /// </summary>
        private IReadOnlyDictionary<int, AbstractNode> GetLockedZonesAnimations()
        {
            int firstZone = _slotConfig.Respins.RespinFirstLockedZoneId;
            var zoneLocks = _slotSceneProvider.SlotScene.FindAllByPattern<AbstractNode>(ZoneLockPattern, firstZone);
            var result = new Dictionary<int, AbstractNode>();
            for (int i = 0, id = firstZone; i < zoneLocks.Count; i++, id++)
            {
                result.Add(id, zoneLocks[i]);
            }

            return result;
        }

        /// <summary>
        /// First clears the flag on every enumerator of every zone, then sets it only for zoneId.
        /// If zoneId is not below the last key of EnginesByZoneId, all stay cleared; with last key
        /// 4, zone 2 turns on its own enumerators and zone 4 turns on none. First throws if no
        /// mapping key equals zoneId.
        /// </summary>
        private void ActivateBlackPearlByZone(int zoneId)
        {
            _dataProvider.IconEnumeratorByZoneMappings.ForEach(x =>
            {
                x.Value.ForEach(y => { y.IsBlackPearlActive = false; });
            });

            if (zoneId < _slotConfig.Respins.EnginesByZoneId.Last().Key)
            {
                _dataProvider.IconEnumeratorByZoneMappings.First(x => x.Key == zoneId).Value.ForEach(x =>
                    {
                        x.IsBlackPearlActive = true;
                    });
            }
        }

        public AbstractIntervalAction GetRespinsStartAnimation()
            => _respinAppearAnimation.Value.GetAnimation("show");

        /// <summary>
        /// Shows the locks of zones with a larger id than zoneId; with keys 3, 4 and 5 and zoneId
        /// 3, only 4 and 5 appear. The flag update runs alongside them in the same parallel group.
        /// </summary>
        public AbstractIntervalAction GetShowZoneAnimation(int zoneId)
        {
            var actions = _lockedZonesAnimations.Value.Where(x => x.Key > zoneId)
                .Select(x => x.Value.GetAnimation("show")).ToList();
            actions.Add(new FuncIntervalAction(() => { ActivateBlackPearlByZone(zoneId); }, true));
            return new ParallelInterval(actions);
        }

        public AbstractIntervalAction GetHideAllZonesAnimation() =>
            new ParallelInterval(_lockedZonesAnimations.Value
                .Select(x => x.Value.GetAnimation("hide")).ToList());

        /// <summary>
        /// Plays "anim" only on the lock whose key equals zoneId, so an unknown id leaves just the
        /// flag update.
        /// </summary>
        public AbstractIntervalAction GetZoneUnlockAnimation(int zoneId)
        {
            var actions = _lockedZonesAnimations.Value.Where(x => x.Key == zoneId)
                .Select(x => x.Value.GetAnimation("anim")).ToList();
            actions.Add(new FuncIntervalAction(() => { ActivateBlackPearlByZone(zoneId); }, true));
            return new ParallelInterval(actions);
        }

        /// <summary>
        /// Without a previous response nothing is shown. Popups for several ids play one after
        /// another in config order, each awaited before the next is checked.
        /// </summary>
        public async Task TryToShowMegaJackpotWinAsync()
        {
            if (_responseProvider.Previous == null)
            {
                return;
            }

            foreach (int jackpotProgressiveId in _slotConfig.Respins.MegaJackpotProgressiveIds)
            {
                long megaJackpotReward = _responseProvider.Current.GetMegaJackpotWin(jackpotProgressiveId, TotalBet);
                if (megaJackpotReward > 0)
                {
                    await _popupController.ShowJackpotPopupAsync<Slot252MegaJackpotWinPopup>(
                        megaJackpotReward,
                        "mega_jp");
                }
            }
        }

        /// <summary>
        /// Each stopped cell of the regular engine gets its drawable index set to its own random
        /// pick from RegularIconsIds. Cells with no stopped entity are skipped by the ?. call.
        /// </summary>
        public void SetRandomBaseReels()
        {
            var reelEngine = _multiReelEngine.ReelEngines[_slotConfig.Regular.RegularEngineIndex];
            var drawableIndex = reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            var reelCount = reelEngine.ReelConfig.ReelCount;
            var lineCount = reelEngine.ReelConfig.LineCount;
            for (int i = 0; i < reelCount; i++)
            {
                for (int j = 0; j < lineCount; j++)
                {
                    reelEngine.GetStopedEntity(i, j)
                        ?.Set(drawableIndex, _slotConfig.Regular.RegularIconsIds.RandomElement());
                }
            }
        }
    }
}
