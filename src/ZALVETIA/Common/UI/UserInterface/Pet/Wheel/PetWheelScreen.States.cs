/*
 * Lists the event and state names used by the pet wheel scene and runs the jackpot wedge upgrade
 * as a staggered wave across the wheel. JackpotWedgesUpgradingAsync starts one task per entry in
 * _sectorsUpgradeNodes. Each task waits a delay set by its distance from an offset, then
 * highlights its wedge and posts upgrade and anim events. It skips the events when both its
 * regular and upgraded sector already show jackpot. The returned task finishes when every wedge
 * task has finished. PetWheelSectorsView groups one sector set's nodes into four lists.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using JetBrains.Annotations;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;
using ZALVETIA.Common.UI.UserInterface.Wheel;

namespace ZALVETIA.Common.UI.UserInterface.Pet.Wheel
{
    public partial class PetWheelScreen : PopupV3Layout<Unit>, IWheelScreen
    {
        /// <summary>
        /// The method below refers to jackpot, upgrade and anim as literals rather than through
        /// these constants.
        /// </summary>
        public static class States
        {
            public const string Init = "init";
            public const string Hide = "hide";
            public const string SpinWheel = "spin_wheel";
            public const string SpinHide = "spin_hide";
            public const string Default = "default";
            public const string Anim = "anim";
            public const string Static = "static";
            public const string Upgrade = "upgrade";
            public const string CashbackXl = "cashback_xl";
            public const string Chests = "chests";
            public const string CashbackLeprechaun = "cashback_leprechaun";
            public const string CashbackMaxWin = "cashback_max_win";
            public const string BoostMode = "boost_mode";
            public const string UltraBoost = "ultra_boost";
            public const string CashbackLoseSpins = "cashback_lose_spins";
            public const string ExpressLobbyBonus = "express_lobby_bonus";
            public const string FriendsGifts = "friends_gifts";
            public const string TripleCoinsGift = "triple_coins_gift";
            public const string Treats = "treats";
            public const string Crowns = "crowns";
            public const string Jackpot = "jackpot";
            public const string LobbyBonus = "lobby_bonus";
            public const string DoubleXp = "double_xp";
            public const string TripleXp = "triple_xp";
            public const string QuadXp = "quad_xp";
            public const string Promocode = "promocode";
            public const string FreeSpins = "free_spins";
            public const string WashMe = "wash_me";
            public const string Win = "win";
            public const string Show = "show";
            public const string Wedge1 = "wedge1";
            public const string Wedge2 = "wedge2";
            public const string Wedge3 = "wedge3";
            public const string Wedge4 = "wedge4";
            public const string Wedge5 = "wedge5";
            public const string Wedge6 = "wedge6";
            public const string Wedge7 = "wedge7";
            public const string Wedge8 = "wedge8";
            public const string Wedge9 = "wedge9";
            public const string Wedge10 = "wedge10";
            public const string HighSpeed = "highSpeed";
            public const string MiddleSpeed = "middleSpeed";
            public const string Finish = "finish";
            public const string Up = "up";
            public const string Disable = "disable";
            public const string HideJackpot = "hide_jackpot";
            public const string Lower = "lower";
            public const string LowerHide = "lower_hide";
            public const string ShowRestart = "show_restart";
            public const string Crafting = "crafting";
            public const string Hours = "hours";
            public const string Hour = "hour";
            public const string Minuts = "minuts";
            public const string Inbox = "inbox";
            public const string Activate = "activate";
            public const string Jackpots = "jackpots";
            public const string Off = "off";
            public const string JackpotIn = "jackpotIn";
            public const string JackpotIddle = "jackpotIddle";
            public const string JackpotChange = "jackpotChange";
            public const string JackpotOut = "jackpotOut";
            
            public const string WedgesUpgradingStop = "wedgesUpgradingStop";
            public const string WedgesUpgradingSoundPlay = "wedgesUpgradingSoundPlay";
        }

        /// <summary>
        /// _wedgeUpgradeNodes, _regularSectors.Sectors and _upgradedSectors.Sectors are indexed
        /// with the same index as _sectorsUpgradeNodes, so each must have at least that many
        /// entries.
        /// </summary>
        private Task JackpotWedgesUpgradingAsync(int animationIndexOffset, CancellationToken token)
        {
            // Each wedge's wave position is (i - offset + Count) % Count. With Count 10 and offset
            // 3, index 3 gets 0 and starts at once, index 4 gets 1, and index 2 gets 9 and starts
            // last. Adding Count keeps the result non-negative for offsets from 0 to Count,
            // because C# % keeps the sign of the dividend. An empty list starts no tasks, so the
            // remainder is never taken by zero, and WhenAll completes at once.
            return Task.WhenAll(_sectorsUpgradeNodes.Select((t, i) =>
                RunAnimation(i, (i - animationIndexOffset + _sectorsUpgradeNodes.Count) % _sectorsUpgradeNodes.Count)));

            async Task RunAnimation(int index, int animationIndex)
            {
                // The delay grows by TransitionDelayMs per wave position, so position 0 waits
                // zero.
                await GameTimer.Wait(animationIndex * TransitionDelayMs, FramePulse, token);
                // If cancellation was requested by the time the wait ends, the task returns
                // without highlighting or animating that wedge.
                if (token.IsCancellationRequested) return;

                // The highlight is shown before the jackpot check, so even skipped wedges end up
                // highlighted.
                ShowWedgeHighlight(index, true);

                if (_regularSectors.Sectors[index].IsInState("jackpot") && _upgradedSectors.Sectors[index].IsInState("jackpot")) return;

                // Both events are posted together, and this wedge's task ends only when both have
                // completed.
                await Task.WhenAll(
                    _wedgeUpgradeNodes[index].PostStateMachineEventAsync("upgrade", token),
                    _sectorsUpgradeNodes[index].PostStateMachineEventAsync("anim", token)
                );
            }
        }
    }
    
        /// <summary>
        /// Stores the four lists exactly as passed; the constructor does not check them for null.
        /// Sectors is read by wedge index in JackpotWedgesUpgradingAsync.
        /// </summary>
        public class PetWheelSectorsView
        {
            public PetWheelSectorsView(IList<ControlNode> sectors, IList<BitmapTextNode> coinsNodes, IList<ContainerNode> rewardNodes, IList<BitmapTextNode> promocodeNodes)
            {
                Sectors = sectors;
                CoinsNodes = coinsNodes;
                RewardNodes = rewardNodes;
                PromocodeNodes = promocodeNodes;
            }
    
            /// <summary>
            /// These JetBrains annotations declare that neither the list nor its items are null;
            /// nothing at runtime enforces this.
            /// </summary>
            [NotNull, ItemNotNull]
            public IList<ControlNode> Sectors { get; }
            [NotNull, ItemNotNull]
            public IList<BitmapTextNode> CoinsNodes { get; }
            [NotNull, ItemNotNull]
            public IList<ContainerNode> RewardNodes { get; }
            [NotNull, ItemNotNull]
            public IList<BitmapTextNode> PromocodeNodes { get; }
        }
}
