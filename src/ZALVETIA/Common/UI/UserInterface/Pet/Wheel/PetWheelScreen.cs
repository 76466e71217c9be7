/*
 * Drives the pet wheel popup's view and implements IWheelScreen. It gathers the ten wedges and
 * sectors into parallel lists in which index 0 means wedge or sector 1, and it forwards button
 * clicks to events. Callers use its methods to lock buttons, highlight the winning wedge, upgrade
 * the wheel and fill in reward text. OnInitialize builds two PetWheelSectorsView sets, regular and
 * upgraded, and SectorsView points at the regular set until SwitchToUpgradedSectors swaps it.
 * Every visual change works by sending a named event to a node's state machine. Some methods
 * return awaitable tasks, while Close and ShowWedgeHighlight are async void and finish on their
 * own.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using ZALVETIA.Common.UI.UserInterface.Wheel;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.Pet.Wheel
{
    public partial class PetWheelScreen : PopupV3Layout<Unit>, IWheelScreen
    {
        protected override void OnInitialize()
        {
            // The base class runs first, before any of the named child nodes below are read.
            base.OnInitialize();
            // The four lists must stay in the same wedge order (1 to 10), because
            // PetWheelSectorsView pairs their entries by position. This set uses the nodes ending
            // in _1, and the upgraded set below uses the matching _2 nodes.
            _regularSectors = new PetWheelSectorsView(
                new List<ControlNode>
                {
                    _wedge1iconswin_1,
                    _wedge2iconswin_1,
                    _wedge3iconswin_1,
                    _wedge4iconswin_1,
                    _wedge5iconswin_1,
                    _wedge6iconswin_1,
                    _wedge7iconswin_1,
                    _wedge8iconswin_1,
                    _wedge9iconswin_1,
                    _wedge10iconswin_1
                },
                new List<BitmapTextNode>
                {
                    _sector1txt_rewardtxt1coinsTxt,
                    _sector2txt_rewardtxt1coinsTxt,
                    _sector3txt_rewardtxt1coinsTxt,
                    _sector4txt_rewardtxt1coinsTxt,
                    _sector5txt_rewardtxt1coinsTxt,
                    _sector6txt_rewardtxt1coinsTxt,
                    _sector7txt_rewardtxt1coinsTxt,
                    _sector8txt_rewardtxt1coinsTxt,
                    _sector9txt_rewardtxt1coinsTxt,
                    _sector10txt_rewardtxt1coinsTxt
                },
                new List<ContainerNode>
                {
                    _wedge1iconswin_1holder,
                    _wedge2iconswin_1holder,
                    _wedge3iconswin_1holder,
                    _wedge4iconswin_1holder,
                    _wedge5iconswin_1holder,
                    _wedge6iconswin_1holder,
                    _wedge7iconswin_1holder,
                    _wedge8iconswin_1holder,
                    _wedge9iconswin_1holder,
                    _wedge10iconswin_1holder
                },
                new List<BitmapTextNode>
                {
                    _wedge1iconswin_1promocodetxt_promo,
                    _wedge2iconswin_1promocodetxt_promo,
                    _wedge3iconswin_1promocodetxt_promo,
                    _wedge4iconswin_1promocodetxt_promo,
                    _wedge5iconswin_1promocodetxt_promo,
                    _wedge6iconswin_1promocodetxt_promo,
                    _wedge7iconswin_1promocodetxt_promo,
                    _wedge8iconswin_1promocodetxt_promo,
                    _wedge9iconswin_1promocodetxt_promo,
                    _wedge10iconswin_1promocodetxt_promo
                }
            );

            // This set mirrors the regular one but uses the _2 nodes. It becomes the active set
            // only after SwitchToUpgradedSectors.
            _upgradedSectors = new PetWheelSectorsView(
                new List<ControlNode>
                {
                    _wedge1iconswin_2,
                    _wedge2iconswin_2,
                    _wedge3iconswin_2,
                    _wedge4iconswin_2,
                    _wedge5iconswin_2,
                    _wedge6iconswin_2,
                    _wedge7iconswin_2,
                    _wedge8iconswin_2,
                    _wedge9iconswin_2,
                    _wedge10iconswin_2
                },
                new List<BitmapTextNode>
                {
                    _sector1txt_rewardtxt2coinsTxt,
                    _sector2txt_rewardtxt2coinsTxt,
                    _sector3txt_rewardtxt2coinsTxt,
                    _sector4txt_rewardtxt2coinsTxt,
                    _sector5txt_rewardtxt2coinsTxt,
                    _sector6txt_rewardtxt2coinsTxt,
                    _sector7txt_rewardtxt2coinsTxt,
                    _sector8txt_rewardtxt2coinsTxt,
                    _sector9txt_rewardtxt2coinsTxt,
                    _sector10txt_rewardtxt2coinsTxt
                },
                new List<ContainerNode>
                {
                    _wedge1iconswin_2holder,
                    _wedge2iconswin_2holder,
                    _wedge3iconswin_2holder,
                    _wedge4iconswin_2holder,
                    _wedge5iconswin_2holder,
                    _wedge6iconswin_2holder,
                    _wedge7iconswin_2holder,
                    _wedge8iconswin_2holder,
                    _wedge9iconswin_2holder,
                    _wedge10iconswin_2holder
                },
                new List<BitmapTextNode>
                {
                    _wedge1iconswin_2promocodetxt_promo,
                    _wedge2iconswin_2promocodetxt_promo,
                    _wedge3iconswin_2promocodetxt_promo,
                    _wedge4iconswin_2promocodetxt_promo,
                    _wedge5iconswin_2promocodetxt_promo,
                    _wedge6iconswin_2promocodetxt_promo,
                    _wedge7iconswin_2promocodetxt_promo,
                    _wedge8iconswin_2promocodetxt_promo,
                    _wedge9iconswin_2promocodetxt_promo,
                    _wedge10iconswin_2promocodetxt_promo
                }
            );

            // The regular set is active from the start, so methods that read SectorsView, such as
            // SetSectorWashMeState, act on the _1 nodes until the swap.
            SectorsView = _regularSectors;

            // The angles are copied once, at initialization. GetSectorAngle keeps returning these
            // values even if a sector node's angle changes later.
            _sectorAngles = new List<float>
            {
                _sector1.TransformModel.Angle,
                _sector2.TransformModel.Angle,
                _sector3.TransformModel.Angle,
                _sector4.TransformModel.Angle,
                _sector5.TransformModel.Angle,
                _sector6.TransformModel.Angle,
                _sector7.TransformModel.Angle,
                _sector8.TransformModel.Angle,
                _sector9.TransformModel.Angle,
                _sector10.TransformModel.Angle
            };

            // UpgradeWheelAsync shows the wedge nodes and sends each one "upgrade", using the same
            // index i as the sector list below.
            _wedgeUpgradeNodes = new List<ControlNode>
            {
                _wedge1,
                _wedge2,
                _wedge3,
                _wedge4,
                _wedge5,
                _wedge6,
                _wedge7,
                _wedge8,
                _wedge9,
                _wedge10
            };

            // UpgradeWheelAsync takes its per-wedge index and its count of ten from this list.
            _sectorsUpgradeNodes = new List<ControlNode>
            {
                _sector1,
                _sector2,
                _sector3,
                _sector4,
                _sector5,
                _sector6,
                _sector7,
                _sector8,
                _sector9,
                _sector10
            };

            // HighlightWinningWedge calls ShowWedgeHighlight, which runs the entry for the winning
            // index before showing the fade.
            _fadeSwitchActions = new List<Action>
            {
                FadeSectors_Wedge1,
                FadeSectors_Wedge2,
                FadeSectors_Wedge3,
                FadeSectors_Wedge4,
                FadeSectors_Wedge5,
                FadeSectors_Wedge6,
                FadeSectors_Wedge7,
                FadeSectors_Wedge8,
                FadeSectors_Wedge9,
                FadeSectors_Wedge10
            };

            // These point at the WinSectorN_Anim wrappers further down, so entry i runs the win
            // animation of sector i+1.
            _wedgeWinAnimations = new List<Action>
            {
                WinSector1_Anim,
                WinSector2_Anim,
                WinSector3_Anim,
                WinSector4_Anim,
                WinSector5_Anim,
                WinSector6_Anim,
                WinSector7_Anim,
                WinSector8_Anim,
                WinSector9_Anim,
                WinSector10_Anim
            };

            // HighlightWinningWedge runs these only when the winning regular sector is in the
            // "jackpot" state.
            _jackpotWinAnimations = new List<Action>
            {
                Wedge1iconswin1jackpot_Win,
                Wedge2iconswin1jackpot_Win,
                Wedge3iconswin1jackpot_Win,
                Wedge4iconswin1jackpot_Win,
                Wedge5iconswin1jackpot_Win,
                Wedge6iconswin1jackpot_Win,
                Wedge7iconswin1jackpot_Win,
                Wedge8iconswin1jackpot_Win,
                Wedge9iconswin1jackpot_Win,
                Wedge10iconswin1jackpot_Win
            };

            // The null-conditional calls let a click go by without error when nothing has
            // subscribed to the event.
            _spinBtn.Clicked += () => Spin?.Invoke();
            _collectButton.Clicked += () => Collect?.Invoke();
            _greatBtn.Clicked += () => TeaseAccept?.Invoke();
            _restartButton.Clicked += () => Restart?.Invoke();
            // The close button stays hidden until SetLockedState shows it.
            _closeBtn.Visible = false;
        }

        public void LockSpinButton()
        {
            // Setting this flag does not change the button's look; SetLockedState also calls
            // SpinBtn_Disable for that.
            _spinBtn.Disabled = true;
        }

        public void LockCollectButton()
        {
            _collectButton.Disabled = true;
        }

        /// <summary>
        /// Shows the ribbon, writes the current jackpot count and picks the wording. A count of
        /// exactly 1 uses the singular background, and any other value, including 0, uses the
        /// plural one.
        /// </summary>
        public void SetJackpotsNumber(int jackpotsNumber)
        {
            Ribbon_Show();            
            _level_txttxt_jackpots.TextRenderer.Number = jackpotsNumber;
            if (jackpotsNumber == 1)
            {
                RibbonBg_Jackpot();
            }
            else
            {
                RibbonBg_Jackpots();
            }            
        }

        /// <summary>
        /// Writes the new count into the next-level text, then sends "upgrade" to the ribbon so it
        /// can move from the current count to this one. The returned task comes from that
        /// transition.
        /// </summary>
        public Task UpdateNumberOfJackpotsAsync(int jackpotsNumber)
        {
            _next_level_txttxt_jackpots.TextRenderer.Number = jackpotsNumber;
            if (jackpotsNumber == 1)
            {
                NextRibbonBg_Jackpot();
            }
            else
            {
                NextRibbonBg_Jackpots();
            }
            return _ribbon.PostStateMachineEventAsync("upgrade");
        }

        /// <summary>
        /// Expects a zero-based index from 0 to 9, where 0 is sector 1. An index outside that range
        /// makes the List indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public float GetSectorAngle(int sectorIndex)
        {
            return _sectorAngles[sectorIndex];
        }

        public void SwitchToUpgradedSectors()
        {
            SectorsView = _upgradedSectors;
        }

        /// <summary>
        /// Puts the wheel into its locked look: the close button appears, and the spin button is
        /// both flagged disabled and sent to its disabled visual state.
        /// </summary>
        public void SetLockedState(int treatsToUnlock)
        {
            _closeBtn.Visible = true;
            LockSpinButton();
            SpinBtn_Disable();
            // Only a positive count lowers the panel and shows the number. A count of 0 or less
            // leaves the panel where it is.
            if (treatsToUnlock > 0)
            {
                Panel_Lower();
                _txt.TextRenderer.Number = treatsToUnlock;
            }
        }

        /// <summary>
        /// Takes a zero-based wedge index. It plays the win animation and then shows the fade for
        /// that wedge without auto-hide, so the fade stays until HideFadeAsync is called.
        /// </summary>
        public void HighlightWinningWedge(int index)
        {
            _wedgeWinAnimations[index]();
            ShowWedgeHighlight(index, false);
            if (_regularSectors.Sectors[index].IsInState("jackpot"))
            {
                _jackpotWinAnimations[index]();
            }
        }

        /// <summary>
        /// Any earlier pending auto-hide is cancelled first, so an older timer cannot hide the fade
        /// that this call is showing.
        /// </summary>
        async void ShowWedgeHighlight(int index, bool withAutoHide)
        {
            _fadeCts?.Cancel();
            _fadeCts = null;
            _fadeSwitchActions[index]();
            Fade_Show();
            // When auto-hide is on, the method waits FadeOutDelayMs on the frame pulse and then
            // hides the fade, unless a newer call cancelled the wait. A cancellation that surfaces
            // as OperationCanceledException is swallowed, because being replaced is the expected
            // way for this wait to end.
            if (withAutoHide)
            {
                try
                {
                    _fadeCts = new CancellationTokenSource();
                    await GameTimer.Wait(FadeOutDelayMs, this.FramePulse, _fadeCts.Token);
                    if (!_fadeCts.IsCancellationRequested)
                    {
                        Fade_Hide();
                    }
                }
                catch (OperationCanceledException)
                {
                }
            }
        }

        /// <summary>
        /// Resets the fade with Fade_Default, then returns the task of the "hide" transition so
        /// callers can await the end of the fade.
        /// </summary>
        public Task HideFadeAsync()
        {
            Fade_Default();
            return _fade.PostStateMachineEventAsync("hide");
        }

        /// <summary>
        /// Chooses the hide transition that matches how the panel was shown, so a panel in the
        /// "jackpot" state gets its own hide animation.
        /// </summary>
        public void HideCollectPanel()
        {
            if (_panel.IsInState("jackpot"))
            {
                Panel_HideJackpot();
            }
            else
            {
                Panel_Hide();
            }
        }

        /// <summary>
        /// Starts one task per wedge and staggers them by animationIndexOffset * i. For example,
        /// with an offset of 100, wedge 1 starts after 0 and wedge 10 after 900, in whatever unit
        /// GameTimer.Wait takes. Cancelling the token ends the method quietly and skips the final
        /// Fade_Default.
        /// </summary>
        public async Task UpgradeWheelAsync(int animationIndexOffset, CancellationToken token)
        {
            try
            {
                // ToList runs the Select right away, so every wedge task starts here rather than
                // when WhenAll enumerates them.
                var tasks = _sectorsUpgradeNodes.Select(async (sector, i) =>
                {
                    await GameTimer.Wait(animationIndexOffset * i, FramePulse, token);
                    // With no stagger, each of the ten tasks plays both sounds. With a stagger, a
                    // task plays only the upgrade effect, and only if its wedge was already
                    // visible; the check runs before Show below.
                    if (animationIndexOffset == 0)
                    {
                        WedgesUpgradingSound_WedgesUpgradingSoundPlay();
                        UpgradeEffectSound_WedgesUpgrade();
                    }
                    else if (_wedgeUpgradeNodes[i].IsVisible)
                    {
                        UpgradeEffectSound_WedgesUpgrade();
                    }
                    _wedgeUpgradeNodes[i].Show();
                    _wedgeUpgradeNodes[i].PostStateMachineEvent("upgrade");
                }).ToList();
                // The upgrading sound also plays once here, right after all the tasks have been
                // started.
                WedgesUpgradingSound_WedgesUpgradingSoundPlay();
                // The fade is reset only after every wedge has received its "upgrade" event.
                await Task.WhenAll(tasks);
                Fade_Default();
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Under one hour, the text shows the minutes part, for example 45 for a 45-minute
        /// TimeSpan, and the node gets "minuts". That event name must match the state machine as it
        /// is spelled.
        /// </summary>
        void RenderRewardTime(TimeSpan time, ControlNode rootNode, BitmapTextNode text)
        {
            if (time.TotalHours < 1)
            {
                rootNode.PostStateMachineEvent("minuts");
                text.TextRenderer.Number = time.Minutes;
            }
            else
            {
                // Math.Round rounds halves to even by default. So 1h29m (1.48) gives 1 and "hour",
                // 1h30m (1.5) gives 2 and "hours", and 2h30m (2.5) gives 2.
                int hours = (int)Math.Round(time.TotalHours);
                text.TextRenderer.Number = hours;
                rootNode.PostStateMachineEvent(hours == 1 ? "hour" : "hours");
            }
        }

        /// <summary>
        /// Plain coin rewards go to the short-notation text using format "0.#". Jackpot rewards go
        /// to a separate text node as the full comma-separated amount.
        /// </summary>
        public void RenderCollectCoins(long coins, bool isJackpot)
        {
            if (!isJackpot)
            {
                _txt_coins.TextRenderer.Text = coins.ToShortNotation("0.#");
            }
            else
            {
                _jackpot_txt.TextRenderer.Text = coins.ToCommaSeparatedString();
            }
        }

        /// <summary>
        /// Switches the reward text to the chest layout and writes the name in upper case without a
        /// trailing "CHEST". For example, "Golden Chest" becomes "GOLDEN CHEST" and then "GOLDEN".
        /// A name of just "chest" ends up empty, and a null name throws at ToUpperInvariant.
        /// </summary>
        public void RenderCollectChest(string name)
        {
            Rewardtxt_Chests();
            name = name.ToUpperInvariant();
            if (name.EndsWith("CHEST"))
            {
                name = name.Substring(0, name.Length - "CHEST".Length).Trim();
            }
            _chest_txt.TextRenderer.Text = name;
        }

        public void RenderCollectCrafting(string name)
        {
            Rewardtxt_Crafting();
            _crafting_txt.TextRenderer.Text = name;
        }

        /// <summary>
        /// Boost, cashback, mega bonus, friends gift, XP and express bonus rewards all share
        /// RenderRewardTime and differ only in which root node and text node they fill.
        /// </summary>
        public void RenderCollectBoost(TimeSpan time)
        {
            RenderRewardTime(time, _boost_mode_txt, _boost_mode_txttxt);
        }

        public void RenderCollectCashback(TimeSpan time)
        {
            RenderRewardTime(time, _cashback_txt, _cashback_txttxt);
        }

        public void RenderCollectBar(long amount)
        {
            _crowns_txt.TextRenderer.Text = amount.ToCommaSeparatedString();
        }

        public void RenderCollectTreats(long amount)
        {
            _treats_txt.TextRenderer.Text = amount.ToCommaSeparatedString();
        }

        public void RenderCollectMegaBonus(TimeSpan time)
        {
            RenderRewardTime(time, _lobby_bonus_txt, _lobby_bonus_txttxt);
        }

        public void RenderCollectFriendsGift(TimeSpan time)
        {
            RenderRewardTime(time, _friends_gifts_txt, _friends_gifts_txttxt);
        }

        public void RenderCollectXpReward(TimeSpan time)
        {
            RenderRewardTime(time, _xp_txt, _xp_txttxt);
        }

        /// <summary>
        /// Writes to the same lobby bonus nodes as RenderCollectMegaBonus, so both rewards appear
        /// in one place.
        /// </summary>
        public void RenderCollectExpressBonus(TimeSpan time)
        {
            RenderRewardTime(time, _lobby_bonus_txt, _lobby_bonus_txttxt);
        }

        public void RenderPromocodeReward(int percent)
        {
            _txt_promo.TextRenderer.Number = percent;
        }

        public void RenderFreeSpinsReward(int amount)
        {
            _free_spins_txt.TextRenderer.Number = amount;
        }

        /// <summary>
        /// Changes the reward panel and the reward text to the wash-me layout and writes the whole
        /// duration in minutes. TotalMinutes is a double formatted in the current culture, so 30
        /// minutes shows "30" but 90 seconds shows a fraction.
        /// </summary>
        public void RenderWashMeReward(TimeSpan duration)
        {
            RewardPanel_WashMe();
            Rewardtxt_WashMe();
            _wash_me_txt.TextRenderer.Text = duration.TotalMinutes.ToString();
        }

        /// <summary>
        /// Acts on whichever sector set is currently active, so the result depends on whether
        /// SwitchToUpgradedSectors has already been called.
        /// </summary>
        public void SetSectorWashMeState(int index)
        {
            SectorsView.Sectors[index].PostStateMachineEvent("wash_me");
        }

        /// <summary>
        /// true shows the sweet pass element, and false returns it to its default state.
        /// </summary>
        public void SetSweetPassEnabled(bool value)
        {
            if (value)
            {
                SweetPass_Show();
            }
            else
            {
                SweetPass_Default();
            }
        }

        /// <summary>
        /// async void means the caller gets control back before the popup is closed. The wheel
        /// first plays its "spin_hide" transition, unless it is already in that state, and
        /// base.Close runs only after that transition finishes.
        /// </summary>
        public override async void Close()
        {
            if (!_wheelwheel.IsInState("spin_hide"))
            {
                await _wheelwheel.PostStateMachineEventAsync("spin_hide");
            }
            base.Close();
        }

        /// <summary>
        /// Returns true in every state and does no other work.
        /// </summary>
        public override bool OnNavigateBack()
        {
            return true;
        }
        /// <summary>
        /// The wrappers from here on each send one fixed event name to one node's state machine.
        /// Each name has to match a state defined for that node.
        /// </summary>
        public void Bgbg_Init()
        {
            _bgbg.StateMachine.SendEvent("init");
        }
        public void Bgbg_Hide()
        {
            _bgbg.StateMachine.SendEvent("hide");
        }
        #region State machine states
        /// <summary>
        /// Sending "spin_wheel" starts the wheel's spin. Wheelwheel_SpinHide sends the same
        /// "spin_hide" event that Close checks for and awaits.
        /// </summary>
        public void Wheelwheel_SpinWheel()
        {
            _wheelwheel.StateMachine.SendEvent("spin_wheel");
        }
        public void Wheelwheel_SpinHide()
        {
            _wheelwheel.StateMachine.SendEvent("spin_hide");
        }
        /// <summary>
        /// The WinSectorN_Default wrappers send "default" to the win-sector nodes. The matching
        /// _Anim wrappers are the entries in _wedgeWinAnimations.
        /// </summary>
        public void WinSector1_Default()
        {
            _win_sector_1.StateMachine.SendEvent("default");
        }
        /// <summary>
        /// HighlightWinningWedge reaches this through _wedgeWinAnimations[0].
        /// </summary>
        public void WinSector1_Anim()
        {
            _win_sector_1.StateMachine.SendEvent("anim");
        }
        public void WinSector2_Default()
        {
            _win_sector_2.StateMachine.SendEvent("default");
        }
        public void WinSector2_Anim()
        {
            _win_sector_2.StateMachine.SendEvent("anim");
        }
        public void WinSector3_Default()
        {
            _win_sector_3.StateMachine.SendEvent("default");
        }
        public void WinSector3_Anim()
        {
            _win_sector_3.StateMachine.SendEvent("anim");
        }
        public void WinSector4_Default()
        {
            _win_sector_4.StateMachine.SendEvent("default");
        }
        public void WinSector4_Anim()
        {
            _win_sector_4.StateMachine.SendEvent("anim");
        }
        public void WinSector5_Default()
        {
            _win_sector_5.StateMachine.SendEvent("default");
        }
        public void WinSector5_Anim()
        {
            _win_sector_5.StateMachine.SendEvent("anim");
        }
        public void WinSector6_Default()
        {
            _win_sector_6.StateMachine.SendEvent("default");
        }
        public void WinSector6_Anim()
        {
            _win_sector_6.StateMachine.SendEvent("anim");
        }
        public void WinSector7_Default()
        {
            _win_sector_7.StateMachine.SendEvent("default");
        }
        public void WinSector7_Anim()
        {
            _win_sector_7.StateMachine.SendEvent("anim");
        }
        public void WinSector8_Default()
        {
            _win_sector_8.StateMachine.SendEvent("default");
        }
        public void WinSector8_Anim()
        {
            _win_sector_8.StateMachine.SendEvent("anim");
        }
        public void WinSector9_Default()
        {
            _win_sector_9.StateMachine.SendEvent("default");
        }
        public void WinSector9_Anim()
        {
            _win_sector_9.StateMachine.SendEvent("anim");
        }
        public void WinSector10_Default()
        {
            _win_sector_10.StateMachine.SendEvent("default");
        }
        public void WinSector10_Anim()
        {
            _win_sector_10.StateMachine.SendEvent("anim");
        }
        /// <summary>
        /// The sector nodes are the same ones whose angles OnInitialize records. These wrappers
        /// switch each sector between its "static" and "anim" states.
        /// </summary>
        public void Sector1_Static()
        {
            _sector1.StateMachine.SendEvent("static");
        }
        public void Sector1_Anim()
        {
            _sector1.StateMachine.SendEvent("anim");
        }
        public void Sector2_Static()
        {
            _sector2.StateMachine.SendEvent("static");
        }
        public void Sector2_Anim()
        {
            _sector2.StateMachine.SendEvent("anim");
        }
        public void Sector3_Static()
        {
            _sector3.StateMachine.SendEvent("static");
        }
        public void Sector3_Anim()
        {
            _sector3.StateMachine.SendEvent("anim");
        }
        public void Sector5_Static()
        {
            _sector5.StateMachine.SendEvent("static");
        }
        public void Sector5_Anim()
        {
            _sector5.StateMachine.SendEvent("anim");
        }
        public void Sector6_Static()
        {
            _sector6.StateMachine.SendEvent("static");
        }
        public void Sector6_Anim()
        {
            _sector6.StateMachine.SendEvent("anim");
        }
        public void Sector7_Static()
        {
            _sector7.StateMachine.SendEvent("static");
        }
        public void Sector7_Anim()
        {
            _sector7.StateMachine.SendEvent("anim");
        }
        public void Sector8_Static()
        {
            _sector8.StateMachine.SendEvent("static");
        }
        public void Sector8_Anim()
        {
            _sector8.StateMachine.SendEvent("anim");
        }
        public void Sector9_Static()
        {
            _sector9.StateMachine.SendEvent("static");
        }
        public void Sector9_Anim()
        {
            _sector9.StateMachine.SendEvent("anim");
        }
        public void Sector10_Static()
        {
            _sector10.StateMachine.SendEvent("static");
        }
        public void Sector10_Anim()
        {
            _sector10.StateMachine.SendEvent("anim");
        }
        public void Sector4_Static()
        {
            _sector4.StateMachine.SendEvent("static");
        }
        public void Sector4_Anim()
        {
            _sector4.StateMachine.SendEvent("anim");
        }
        /// <summary>
        /// "upgrade" is also the event that UpgradeWheelAsync posts to this wedge through
        /// _wedgeUpgradeNodes[5].
        /// </summary>
        public void Wedge6_Static()
        {
            _wedge6.StateMachine.SendEvent("static");
        }
        public void Wedge6_Upgrade()
        {
            _wedge6.StateMachine.SendEvent("upgrade");
        }
        /// <summary>
        /// The wrappers for the _1 icon node pick which reward icon wedge 6 shows in the regular
        /// set. Each event names one reward type.
        /// </summary>
        public void Wedge6iconswin1_Default()
        {
            _wedge6iconswin_1.StateMachine.SendEvent("default");
        }
        public void Wedge6iconswin1_CashbackXl()
        {
            _wedge6iconswin_1.StateMachine.SendEvent("cashback_xl");
        }
        public void Wedge6iconswin1_Chests()
        {
            _wedge6iconswin_1.StateMachine.SendEvent("chests");
        }
        public void Wedge6iconswin1_CashbackLeprechaun()
        {
            _wedge6iconswin_1.StateMachine.SendEvent("cashback_leprechaun");
        }
        public void Wedge6iconswin1_CashbackMaxWin()
        {
            _wedge6iconswin_1.StateMachine.SendEvent("cashback_max_win");
        }
        public void Wedge6iconswin1_BoostMode()
        {
            _wedge6iconswin_1.StateMachine.SendEvent("boost_mode");
        }
        public void Wedge6iconswin1_UltraBoost()
        {
            _wedge6iconswin_1.StateMachine.SendEvent("ultra_boost");
        }
        public void Wedge6iconswin1_CashbackLoseSpins()
        {
            _wedge6iconswin_1.StateMachine.SendEvent("cashback_lose_spins");
        }
        public void Wedge6iconswin1_ExpressLobbyBonus()
        {
            _wedge6iconswin_1.StateMachine.SendEvent("express_lobby_bonus");
        }
        public void Wedge6iconswin1_FriendsGifts()
        {
            _wedge6iconswin_1.StateMachine.SendEvent("friends_gifts");
        }
        public void Wedge6iconswin1_TripleCoinsGift()
        {
            _wedge6iconswin_1.StateMachine.SendEvent("triple_coins_gift");
        }
        public void Wedge6iconswin1_Treats()
        {
            _wedge6iconswin_1.StateMachine.SendEvent("treats");
        }
        public void Wedge6iconswin1_Crowns()
        {
            _wedge6iconswin_1.StateMachine.SendEvent("crowns");
        }
        /// <summary>
        /// The "jackpot" state set here is the one HighlightWinningWedge checks on the regular
        /// sector to decide whether to run the jackpot win animation.
        /// </summary>
        public void Wedge6iconswin1_Jackpot()
        {
            _wedge6iconswin_1.StateMachine.SendEvent("jackpot");
        }
        public void Wedge6iconswin1_LobbyBonus()
        {
            _wedge6iconswin_1.StateMachine.SendEvent("lobby_bonus");
        }
        public void Wedge6iconswin1_DoubleXp()
        {
            _wedge6iconswin_1.StateMachine.SendEvent("double_xp");
        }
        public void Wedge6iconswin1_TripleXp()
        {
            _wedge6iconswin_1.StateMachine.SendEvent("triple_xp");
        }
        public void Wedge6iconswin1_QuadXp()
        {
            _wedge6iconswin_1.StateMachine.SendEvent("quad_xp");
        }
        public void Wedge6iconswin1_Promocode()
        {
            _wedge6iconswin_1.StateMachine.SendEvent("promocode");
        }
        public void Wedge6iconswin1_FreeSpins()
        {
            _wedge6iconswin_1.StateMachine.SendEvent("free_spins");
        }
        public void Wedge6iconswin1_WashMe()
        {
            _wedge6iconswin_1.StateMachine.SendEvent("wash_me");
        }
        public void Wedge6iconswin1jackpot_Default()
        {
            _wedge6iconswin_1jackpot.StateMachine.SendEvent("default");
        }
        /// <summary>
        /// HighlightWinningWedge reaches this wrapper through _jackpotWinAnimations[5] when wedge 6
        /// is the winning jackpot.
        /// </summary>
        public void Wedge6iconswin1jackpot_Win()
        {
            _wedge6iconswin_1jackpot.StateMachine.SendEvent("win");
        }
        /// <summary>
        /// These target the _2 icon node, which belongs to the upgraded sector set, and use the
        /// same event names as the _1 wrappers above.
        /// </summary>
        public void Wedge6iconswin2_Default()
        {
            _wedge6iconswin_2.StateMachine.SendEvent("default");
        }
        public void Wedge6iconswin2_CashbackXl()
        {
            _wedge6iconswin_2.StateMachine.SendEvent("cashback_xl");
        }
        public void Wedge6iconswin2_Chests()
        {
            _wedge6iconswin_2.StateMachine.SendEvent("chests");
        }
        public void Wedge6iconswin2_CashbackLeprechaun()
        {
            _wedge6iconswin_2.StateMachine.SendEvent("cashback_leprechaun");
        }
        public void Wedge6iconswin2_CashbackMaxWin()
        {
            _wedge6iconswin_2.StateMachine.SendEvent("cashback_max_win");
        }
        public void Wedge6iconswin2_BoostMode()
        {
            _wedge6iconswin_2.StateMachine.SendEvent("boost_mode");
        }
        public void Wedge6iconswin2_UltraBoost()
        {
            _wedge6iconswin_2.StateMachine.SendEvent("ultra_boost");
        }
        public void Wedge6iconswin2_CashbackLoseSpins()
        {
            _wedge6iconswin_2.StateMachine.SendEvent("cashback_lose_spins");
        }
        public void Wedge6iconswin2_ExpressLobbyBonus()
        {
            _wedge6iconswin_2.StateMachine.SendEvent("express_lobby_bonus");
        }
        public void Wedge6iconswin2_FriendsGifts()
        {
            _wedge6iconswin_2.StateMachine.SendEvent("friends_gifts");
        }
        public void Wedge6iconswin2_TripleCoinsGift()
        {
            _wedge6iconswin_2.StateMachine.SendEvent("triple_coins_gift");
        }
        public void Wedge6iconswin2_Treats()
        {
            _wedge6iconswin_2.StateMachine.SendEvent("treats");
        }
        public void Wedge6iconswin2_Crowns()
        {
            _wedge6iconswin_2.StateMachine.SendEvent("crowns");
        }
        public void Wedge6iconswin2_Jackpot()
        {
            _wedge6iconswin_2.StateMachine.SendEvent("jackpot");
        }
        public void Wedge6iconswin2_LobbyBonus()
        {
            _wedge6iconswin_2.StateMachine.SendEvent("lobby_bonus");
        }
        /// <summary>
        /// Like its _1 counterpart, this sends "double_xp" to select the double XP icon, here on
        /// the upgraded node.
        /// </summary>
        public void Wedge6iconswin2_DoubleXp()
        {
            _wedge6iconswin_2.StateMachine.SendEvent("double_xp");
        }
        #endregion
    }
}
