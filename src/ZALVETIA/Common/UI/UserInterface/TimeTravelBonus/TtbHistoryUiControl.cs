/*
 * Drives a five-day history strip in a loaded scene. Each day, indexed 0 to 4, is a set of scene
 * nodes whose state machines receive string events, and those nodes are gathered into parallel
 * per-day lists so the flow can address a day by index. Initialize wires dependencies and buttons
 * once. After that, the host calls AfterBuyState or InitialState to lay out the strip from a
 * history response, SpinStateInit or CollectShowState to move it down, and CollectTodayState with
 * SpinStateAfterCollect to animate a newly collected item into the strip. Fields carry state
 * between these calls: the last spin type, the last collected history list, the last tooltip
 * sequence type, and a flag that makes the next InitialState slide the days one step before
 * redrawing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALVETIA.Common.Model.TimeTravelBonus;
using ZALVETIA.Common.UI;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Analytics.EventStreaming.Enums;
using Slots.Common.API.Model.TimeTravelBonus;
using Slots.Common.Attributes;
using Slots.Common.FeatureChecker;
using Slots.Common.Images;
using Slots.Common.Lobby.Model.Payments;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Slots.Common.Utils;

namespace ZALVETIA.Common.UI.UserInterface.TimeTravelBonus
{
    /// <summary>
    /// The attribute ties the control to its scene resource path; the node ids looked up in
    /// InitializeComponents refer to nodes in that scene.
    /// </summary>
    [SceneResource("TimeTravelBonus/TtbBonus/history.object", SceneAspect.SD)]
    public class TtbHistoryUiControl : UiControl
    {
        /// <summary>
        /// Event names sent to node state machines, either by the private flow through
        /// PostStateMachineEvent or by the public SendEvent wrappers. The string values, not the
        /// constant names, reach the scene, so changing a value changes which event a node
        /// receives. Several values are shared by different nodes: Default goes to day containers
        /// and to the photo icon, Up goes to fill buttons and the info button, and the group names
        /// go to frames, groups and group containers alike.
        /// </summary>
        public static class States
        {
            public const string FortuneHide = "fortune_hide";
            public const string FortuneAnim = "fortune_anim";
            public const string IconExplosionHide = "icon_explosion_hide";
            public const string IconExplosion = "icon_explosion";
            public const string HideIcon = "hide_icon";
            public const string FlyingIcon = "flying_icon";
            public const string HistoryShow = "history_show";
            public const string HistoryDown = "history_down";
            public const string HistoryBack = "history_back";
            public const string StandIcon = "stand_icon";
            public const string GlowIcon = "glow_icon";
            public const string WinIcon = "win_icon";
            public const string Default = "default";
            public const string Today = "today";
            public const string Empty = "empty";
            public const string Next = "next";
            public const string Missed = "missed";
            public const string Win = "win";
            public const string Move = "move";
            public const string Fill = "fill";
            public const string Hide = "hide";
            public const string BrightLightsCity = "bright_lights_city";
            public const string EarlyDays = "early_days";
            public const string RisingStars = "rising_stars";
            public const string VivaLasVegas = "viva_las_vegas";
            public const string VirtualHighlights = "virtual_highlights";
            public const string Wild = "wild";
            public const string FillInit = "fillInit";
            public const string FillState = "fillState";
            public const string HideFillBtn = "hideFillBtn";
            public const string Up = "up";
            public const string DefaultGlowAnim = "defaultGlowAnim";
            public const string ShowGlowAnim = "showGlowAnim";
            public const string DefaultWild = "defaultWild";
            public const string ShowWild = "showWild";
            public const string StandTooltip = "stand_tooltip";
            public const string ChangeTooltipShow = "changeTooltipShow";
            public const string GlowTooltip = "glow_tooltip";
            public const string ChangeTooltipHide = "changeTooltipHide";
            public const string N2ofAKind = "2ofAKind";
            public const string N3ofAKind = "3ofAKind";
            public const string N4ofAKind = "4ofAKind";
            public const string N5ofAKind = "5ofAKind";
            public const string N5Wilds = "5Wilds";
            public const string SequenceMultiplayer = "sequenceMultiplayer";
            public const string UpGallery = "upGallery";
            public const string DefaultBlowGalleryButton = "defaultBlowGalleryButton";
            public const string ShowBlowGalleryButton = "showBlowGalleryButton";
            public const string Photo = "photo";
        }

        /// <summary>
        /// Holds one list per kind of day node. InitListDays fills each list in day order, so index
        /// i in every list refers to the same day. OneStepMove, SetFillItem, LoadImage,
        /// SetGroupForEvent and SetGlowForDay all rely on that alignment.
        /// </summary>
        private readonly TtbHistoryObjects _historyObjects = new TtbHistoryObjects();

        /// <summary>
        /// The four tooltip text nodes that RunSequenceTooltipAnimation sends the same sequence
        /// event to; filled once in Initialize.
        /// </summary>
        private readonly List<ControlNode> _sequenceItems = new List<ControlNode>();

        /// <summary>
        /// Day index (1 to 4) of the fill button clicked last. It is set before FillClicked is
        /// raised, so the handler can read which day was chosen. Before any click it holds 0.
        /// </summary>
        public int LastClickedFillDayIndex { get; private set; }

        /// <summary>
        /// Raised from the button clicks wired in Initialize. The lambdas read these fields at
        /// click time through ?.Invoke, so handlers can be assigned after Initialize, and a null
        /// handler makes the click do nothing.
        /// </summary>
        public Action InfoClicked;
        public Action GalleryClicked;
        public Action FillClicked;
        /// <summary>
        /// Dependencies handed in by Initialize. They stay null until it runs, so the state methods
        /// that load images, fetch the payment page, record buy events or check features need
        /// Initialize first.
        /// </summary>
        private LoadImageHelper _loadImageHelper;
        private TtbPaymentFlow _paymentFlow;
        private ITtbPaymentsWriter _fillPaymentsWriter;
        private IFeaturesChecker _featuresChecker;
        /// <summary>
        /// Spin type recorded by the most recent AfterBuyState. InitialState and CollectTodayState
        /// read it to choose between the regular collect animation and the TtbBonusRequest path.
        /// </summary>
        private TtbSpinType _lastSpinType;
        /// <summary>
        /// History list passed to the last CollectTodayState. OneStepMove reads it to find which
        /// day held the fill item and which days were not Done.
        /// </summary>
        private List<TtbHistoryItem> _lastCollectHistory;
        /// <summary>
        /// Sequence type the tooltip text was last switched to, or null until the first switch.
        /// RunSequenceTooltipAnimation compares against it so an unchanged type does not replay the
        /// hide and show of the text.
        /// </summary>
        private TtbSequenceItemType? _lastSequenceItemType;
        /// <summary>
        /// Set by CollectShowState and cleared at the end of InitialState, so only the first
        /// InitialState after a collect can take the one-step move path.
        /// </summary>
        private bool _isStateAfterCollect = false;

        /// <summary>
        /// Only passes the root node to the base control; dependencies, per-day lists and click
        /// handlers are set up by Initialize.
        /// </summary>
        public TtbHistoryUiControl(AbstractNode root) : base(root)
        {
        }

        /// <summary>
        /// Must run before any state method: it stores the dependencies, builds the per-day lists
        /// and subscribes the buttons. The lists are appended to rather than replaced, so the
        /// five-entries-per-list layout that the index-based code relies on holds only after a
        /// single call.
        /// </summary>
        public void Initialize(LoadImageHelper loadImageHelper, TtbPaymentFlow paymentFlow, ITtbPaymentsWriter fillPaymentsWriter, IFeaturesChecker featuresChecker)
        {
            // Load is called before any node field is read below; the lists and click
            // subscriptions that follow read those fields.
            Load();
            _fillPaymentsWriter = fillPaymentsWriter;
            _loadImageHelper = loadImageHelper;
            _paymentFlow = paymentFlow;
            _featuresChecker = featuresChecker;
            // The order of these four does not matter to RunSequenceTooltipAnimation, which sends
            // the same mapped event to each of them.
            _sequenceItems.AddRange(new List<ControlNode> { _sequenceTxt, _multiplayerTxt, _xofAKind, _percentAmount });
            // Each subscription forwards the click to the public Action, leaving what a click does
            // to the host.
            _infoButton.Clicked += () => InfoClicked?.Invoke();
            _galleryButton.Clicked += () => GalleryClicked?.Invoke();
            // Must come before the loop below, which indexes DayFillButtonList, the list built
            // here.
            InitListDays();
            // Covers days 1 to 4 only. Day 0's fill button is in DayFillButtonList but gets no
            // click handler here.
            for (int i = 1; i < 5; i++)
            {
                // Copies the loop variable because one for-loop variable is shared by all
                // iterations in C#. Without the copy, every handler would read the final value 5
                // when clicked.
                int index = i;
                _historyObjects.DayFillButtonList[i].Clicked += (() =>
                {
                    // Set before the event, so a FillClicked handler that reads
                    // LastClickedFillDayIndex sees this day; for the third day's button, the value
                    // is 3.
                    LastClickedFillDayIndex = index;
                    FillClicked?.Invoke();
                });
            }
            // Gives the control the largest possible draw order value.
            DrawOrder = Int32.MaxValue;
        }

        /// <summary>
        /// Fills each per-day list in order from day 0 to day 4, so position i in every list is day
        /// i. Nothing else in this class adds to these lists.
        /// </summary>
        private void InitListDays()
        {
            // DayList holds the top day nodes that receive StandIcon or GlowIcon from
            // SetGlowForDay and whose state machines FixGlowAnimation restarts.
            _historyObjects.DayList.AddRange(new List<ControlNode>
            {
                _day0,
                _day1,
                _day2,
                _day3,
                _day4
            });
            // DayContainerList receives the Empty, Win, Default, Fill and Move events for each
            // day.
            _historyObjects.DayContainerList.AddRange(new List<ControlNode>
            {
                _day0Container,
                _day1Container,
                _day2Container,
                _day3Container,
                _day4Container
            });
            // DayIconList holds the image targets that LoadImage loads day pictures into.
            _historyObjects.DayIconList.AddRange(new List<ContainerNode>
            {
                _day0ContainerIcon,
                _day1ContainerIcon,
                _day2ContainerIcon,
                _day3ContainerIcon,
                _day4ContainerIcon
            });
            // DayGroupList and DayGroupFrameList below both receive the group state that
            // SetGroupForEvent maps from an event group; OneStepMove also toggles the frames'
            // visibility.
            _historyObjects.DayGroupList.AddRange(new List<ControlNode>
            {
                _day0ContainerGroup,
                _day1ContainerGroup,
                _day2ContainerGroup,
                _day3ContainerGroup,
                _day4ContainerGroup
            });
            _historyObjects.DayGroupFrameList.AddRange(new List<ControlNode>
            {
                _day0ContainerGroupFrame,
                _day1ContainerGroupFrame,
                _day2ContainerGroupFrame,
                _day3ContainerGroupFrame,
                _day4ContainerGroupFrame
            });
            // The fill buttons and their two price texts share indexes, so SetFillItem writes day
            // i's price into FillBetTxtList[i] and FillBetTxtCoinsList[i].
            _historyObjects.DayFillButtonList.AddRange(new List<ButtonNode>
            {
                _day0ContainerfillStatesContainerfillSmButton,
                _day1ContainerfillStatesContainerfillSmButton,
                _day2ContainerfillStatesContainerfillSmButton,
                _day3ContainerfillStatesContainerfillSmButton,
                _day4ContainerfillStatesContainerfillSmButton
            });
            // CollectTodayState plays ShowGlowAnim on DayFillBlowIconList for a filled day, and
            // FortuneFoo plays ShowWild on DayBlowFortuneList below.
            _historyObjects.DayFillBlowIconList.AddRange(new List<ControlNode>
            {
                _day0blow_icon,
                _day1blow_icon,
                _day2blow_icon,
                _day3blow_icon,
                _day4blow_icon
            });
            _historyObjects.FillBetTxtList.AddRange(new List<BitmapTextNode>
            {
                _day0ContainerfillStatesContainerfillSmButtonfillBetTxt,
                _day1ContainerfillStatesContainerfillSmButtonfillBetTxt,
                _day2ContainerfillStatesContainerfillSmButtonfillBetTxt,
                _day3ContainerfillStatesContainerfillSmButtonfillBetTxt,
                _day4ContainerfillStatesContainerfillSmButtonfillBetTxt
            });
            _historyObjects.FillBetTxtCoinsList.AddRange(new List<BitmapTextNode>
            {
                _day0ContainerfillStatesContainerfillSmButtonfillBetTxtCoins,
                _day1ContainerfillStatesContainerfillSmButtonfillBetTxtCoins,
                _day2ContainerfillStatesContainerfillSmButtonfillBetTxtCoins,
                _day3ContainerfillStatesContainerfillSmButtonfillBetTxtCoins,
                _day4ContainerfillStatesContainerfillSmButtonfillBetTxtCoins
            });
            _historyObjects.DayBlowFortuneList.AddRange(new List<ControlNode>
            {
                _day0blow_icon_fortune,
                _day1blow_icon_fortune,
                _day2blow_icon_fortune,
                _day3blow_icon_fortune,
                _day4blow_icon_fortune
            });
            // FillStatesList is used only by FixGlowAnimation, to restart each day's fill-state
            // machine.
            _historyObjects.FillStatesList.AddRange(new List<ControlNode>
            {
                _day0ContainerfillStatesContainer,
                _day1ContainerfillStatesContainer,
                _day2ContainerfillStatesContainer,
                _day3ContainerfillStatesContainer,
                _day4ContainerfillStatesContainer
            });
        }

        #region StateInitializations

        /// <summary>
        /// Lays out and shows the strip. Normally it redraws everything through AfterBuyState.
        /// Right after a collect (CollectShowState ran), and when the previous spin was not a
        /// TtbBonusRequest, it instead updates without rebuilding the history and shows the strip.
        /// It then starts OneStepMove, which slides the days and calls this method again for the
        /// full redraw.
        /// </summary>
        public async System.Threading.Tasks.Task InitialState(TtbHistoryResponse historyResponse, bool available, TtbSpinType spinType)
        {
            // Reads _lastSpinType before AfterBuyState overwrites it, so the test concerns the
            // previous spin, not spinType. Example: with the flag set and a regular previous spin
            // the result is true; with the flag set and a TtbBonusRequest previous spin it is
            // false.
            var useOneStepMove = _isStateAfterCollect && _lastSpinType != TtbSpinType.TtbBonusRequest;
            // On the one-step path, days 1 to 4 are not rebuilt, every day gets StandIcon and the
            // tooltip is left alone, because the nested InitialState redraws after the move.
            await AfterBuyState(historyResponse, available, spinType, !useOneStepMove);
            // Sent only after AfterBuyState has finished, including any payment page request for
            // the fill buttons.
            History_HistoryShow();

            if (useOneStepMove)
            {
                // OneStepMove is async void, so this call returns at its first unfinished await
                // and is not awaited. InitialState therefore completes before the move animation
                // does, and exceptions from the move are not returned to this caller.
                OneStepMove(historyResponse, available, spinType);
            }
            // Cleared on every path. When the Move animations finish after this point, the nested
            // InitialState from OneStepMove sees false and takes the full path.
            _isStateAfterCollect = false;
        }

        /// <summary>
        /// Restarts node state machines, records the spin type and, if asked, rebuilds days 1 to 4
        /// from historyItems. It marks day 0 as Today when available and Next otherwise, updates
        /// day glow and the tooltip, then sets up the fill buttons. historyItems must hold at least
        /// five entries, since the glow step indexes 0 to 4.
        /// </summary>
        public async System.Threading.Tasks.Task AfterBuyState(TtbHistoryResponse historyResponse, bool available, TtbSpinType spinType, bool initHistory = true)
        {
            // Restarts the tooltip, day and fill machines first, so the events below act on
            // freshly restarted machines rather than on whatever the last animation left.
            FixGlowAnimation();

            // Stored for the next InitialState and for CollectTodayState.
            _lastSpinType = spinType;

            // Off only on InitialState's one-step path, where OneStepMove's later redraw rebuilds
            // the days.
            if (initHistory)
            {
                await InitializeHistory(historyResponse.historyItems);
            }

            if (available)
            {
                Day0Container_Today();
            }
            else
            {
                Day0Container_Next();
            }
            // initHistory is passed as the glow switch, so a call that skips the rebuild also sets
            // every day to StandIcon and leaves the tooltip unchanged.
            SetXofAKind(historyResponse.historyItems, historyResponse.sequenceType, initHistory);

            // Awaited last, so buy events and payment requests follow the layout. An exception
            // from the payment page surfaces from this call.
            await SetFillItems(historyResponse.historyItems, spinType);
        }

        /// <summary>
        /// Animates the strip one step. The day that held the fill item is emptied and the frames
        /// of days that were not Done are hidden. All five containers then play Move together, the
        /// frames are shown again, and InitialState redraws from historyResponse. This needs
        /// _lastCollectHistory, with at least five items, from an earlier CollectTodayState.
        /// </summary>
        private async void OneStepMove(TtbHistoryResponse historyResponse, bool available, TtbSpinType spinType)
        {
            var taskList = new List<System.Threading.Tasks.Task>();
            // The result is -1 when the collected history had no CanFill item, which matches no
            // day in the loop.
            var fillDayIndex = GetFillDayIndex(_lastCollectHistory);

            for (var i = 0; i < 5; i++)
            {
                // Only the day that was fillable in the collected history is sent Empty before the
                // slide.
                if (fillDayIndex == i)
                {
                    _historyObjects.DayContainerList[i].PostStateMachineEvent(States.Empty);
                }

                // Frames of days that were not Done are hidden for the slide; every frame is made
                // visible again once the moves finish.
                if (_lastCollectHistory[i].itemType != TtbHistoryItemType.Done)
                {
                    _historyObjects.DayGroupFrameList[i].Visible = false;
                }
                // Move is posted to all five containers before waiting, so the moves run together
                // instead of one after another.
                taskList.Add(_historyObjects.DayContainerList[i].PostStateMachineEventAsync(States.Move));
            }
            // Continues only after every Move animation has completed.
            await System.Threading.Tasks.Task.WhenAll(taskList);

            // Restores visibility on all five frames, including those that were never hidden.
            _historyObjects.DayGroupFrameList.ForEach(x => x.Visible = true);
            // When this runs after the outer InitialState has cleared _isStateAfterCollect, the
            // call takes the full AfterBuyState path and redraws the days.
            await InitialState(historyResponse, available, spinType);
        }

        /// <summary>
        /// Returns the position of the first CanFill item, or -1 if there is none. Example: for the
        /// types Done, Missed, CanFill, CanFill, Done, the result is 2.
        /// </summary>
        private int GetFillDayIndex(List<TtbHistoryItem> historyItems)
        {
            var fillItem = historyItems.FirstOrDefault(x => x.itemType == TtbHistoryItemType.CanFill);
            if (fillItem == null)
            {
                return -1;
            }
            return historyItems.IndexOf(fillItem);
        }

        /// <summary>
        /// Calls Load again and restarts the state machines of the tooltip, the five day nodes and
        /// the five fill-state nodes. AfterBuyState and CollectTodayState run it first.
        /// </summary>
        private void FixGlowAnimation()
        {
            Load();
            _toolTip.StateMachine.Restart();
            foreach (ControlNode day in _historyObjects.DayList)
            {
                day.StateMachine.Restart();
            }
            foreach (ControlNode fillState in _historyObjects.FillStatesList)
            {
                fillState.StateMachine.Restart();
            }
        }

        /// <summary>
        /// Moves the strip down for a spin by sending HistoryDown. Unlike CollectShowState, it does
        /// not arm the one-step move.
        /// </summary>
        public void SpinStateInit()
        {
            History_HistoryDown();
        }

        /// <summary>
        /// Chooses which days get a fill button: with TtbFillIfNotMatch enabled, every CanFill day;
        /// otherwise only the first. Example: for the types Done, CanFill, Missed, CanFill, Done,
        /// enabled gives days 1 and 3 and disabled gives day 1.
        /// </summary>
        private async System.Threading.Tasks.Task SetFillItems(List<TtbHistoryItem> historyItems, TtbSpinType spinType)
        {
            if (_featuresChecker.IsEnabled(FeatureType.TtbFillIfNotMatch))
            {
                await SetFillItem(spinType, historyItems.Where(x => x.itemType == TtbHistoryItemType.CanFill).Select(x => historyItems.IndexOf(x)));
            }
            else
            {
                // Range(start, 1) yields exactly that one index. This includes -1 when no day can
                // be filled, which SetFillItem skips.
                await SetFillItem(spinType, Enumerable.Range(GetFillDayIndex(historyItems), 1));
            }
        }

        /// <summary>
        /// Handles each listed day in turn. On a TtbBonusRequest spin the day is emptied. Otherwise
        /// a buy action is recorded and the payment page is fetched; the day then shows Fill with
        /// its price, or blank price texts when no page comes back. The page is fetched once per
        /// day, one fetch after another.
        /// </summary>
        private async System.Threading.Tasks.Task SetFillItem(TtbSpinType spinType, IEnumerable<int> indexes)
        {
            foreach (var index in indexes)
            {
                // -1 stands for "no fillable day" and is passed over.
                if (index == -1) continue;
                var container = _historyObjects.DayContainerList[index];
                if (spinType == TtbSpinType.TtbBonusRequest)
                {
                    container.PostStateMachineEvent(States.Empty);
                    // Returns from the whole method, so on a TtbBonusRequest spin only the first
                    // listed day is emptied and later indexes are not visited.
                    return;
                }
                // Recorded before the request, so a buy action is logged even when fetching the
                // page fails.
                _fillPaymentsWriter.UserBuyAction(BuyActionSource.TimeTravelHistoryFill);
                TtbPaymentInfo paymentInfo;
                try
                {
                    paymentInfo = await _paymentFlow.GetPaymentPage(PaymentType.TimeTravelBonusFill);
                    // The impression is logged as successful whenever the request returns, even if
                    // the result is null.
                    _fillPaymentsWriter.PaymentPageImpressionEvent(paymentInfo, true);
                }
                catch (Exception)
                {
                    // On failure, an impression with no payment info is logged and the exception
                    // is rethrown, which stops the loop and propagates out of AfterBuyState.
                    _fillPaymentsWriter.PaymentPageImpressionEvent(null, false);
                    throw;
                }
                // A null result leaves the container in the state it already had and only blanks
                // the price texts.
                if (paymentInfo != null)
                {
                    container.PostStateMachineEvent(States.Fill);
                    // Price entries start at day 1: day 1 reads CurrencyInfos[0] and day 4 reads
                    // CurrencyInfos[3]. Days 1 to 4 therefore need at least four entries, and this
                    // scheme has no entry for day 0.
                    var fillPrice = paymentInfo.CurrencyInfos[index - 1];
                    // The two text nodes of the button get two formats of the same cost: a
                    // dollar-prefixed shortened form (called with argument 4) and a
                    // comma-separated form.
                    _historyObjects.FillBetTxtList[index].TextRenderer.Text = "$" + fillPrice.cost.ToShortenedString(4);
                    _historyObjects.FillBetTxtCoinsList[index].TextRenderer.Text = fillPrice.cost.ToCommaSeparatedStringFractionalOnly();
                }
                else
                {
                    // The chained assignment blanks both texts; the container is not sent Fill in
                    // this case.
                    _historyObjects.FillBetTxtList[index].TextRenderer.Text = _historyObjects.FillBetTxtCoinsList[index].TextRenderer.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Loads the event image into the flying icon, then puts the photo icon into Photo on
        /// success or Default on failure. Callers await it so the icon is ready.
        /// </summary>
        public async System.Threading.Tasks.Task SpinStateAfterCollect(TimeTravelEvent timeTravelEvent)
        {
            var isSetImageSuccess = await _loadImageHelper.LoadImageAsync(_flyingIconToHistory,
                timeTravelEvent.imageUrl);
            if (isSetImageSuccess)
            {
                PhotoIcon_Photo();
            }
            else
            {
                PhotoIcon_Default();
            }
        }

        /// <summary>
        /// Plays the arrival of a collected item. For a regular spin, the icon flies into day 0,
        /// which is then filled from the event. For TtbBonusRequest, the day at
        /// timeTravelEvent.index glows and days 1 to 4 are rebuilt. Both paths may then play the
        /// fortune wild animation, update glow and the tooltip, and wait four seconds before
        /// returning.
        /// </summary>
        public async System.Threading.Tasks.Task CollectTodayState(TimeTravelEvent timeTravelEvent, List<TtbHistoryItem> historyItems, TtbSequenceItemType sequenceType)
        {
            FixGlowAnimation();

            // HistoryBack is sent before any day event below.
            History_HistoryBack();
            // Kept for OneStepMove during the next InitialState.
            _lastCollectHistory = historyItems;
            // _lastSpinType is the value stored by the latest AfterBuyState, not a parameter of
            // this call.
            if (_lastSpinType != TtbSpinType.TtbBonusRequest)
            {
                _historyObjects.DayContainerList[0].PostStateMachineEvent(States.Empty);
                // Sets the flying icon's group appearance from the event's group before it flies.
                _groupDayContainer.PostStateMachineEvent(TtbHelper.GroupStateMap[timeTravelEvent.group.name]);
                // Awaited, so day 0 is loaded only after the flying animation completes.
                await _history.PostStateMachineEventAsync(States.FlyingIcon);
                await InitializeHistory0Day(timeTravelEvent);
                // The explosion is awaited; IconExplosionHide is then sent straight after it.
                await _history.PostStateMachineEventAsync(States.IconExplosion);
                History_IconExplosionHide();
                // A wild event outside the fortune group plays the fortune animation on day 0.
                // Fortune-group events and non-wild events skip it.
                await FortuneFoo(timeTravelEvent.wild && timeTravelEvent.group.name != TtbEventGroup.TtbGroupFortune, 0);
            }
            else
            {
                // The event's index goes straight into the day lists, so it must lie in 0 to 4.
                // InitializeHistory below rebuilds only days 1 to 4.
                _historyObjects.DayContainerList[timeTravelEvent.index].PostStateMachineEvent(States.Empty);
                // The glow is awaited before the history is rebuilt under it.
                await _historyObjects.DayFillBlowIconList[timeTravelEvent.index].PostStateMachineEventAsync(States.ShowGlowAnim);
                // Passing the index stops InitializeHistory from giving this day the fortune group
                // at once, so FortuneFoo below can animate that change.
                await InitializeHistory(historyItems, timeTravelEvent.index);
                // For the filled day, wild and group are read from the history list rather than
                // from the event.
                await FortuneFoo(historyItems[timeTravelEvent.index].wild
                                 && historyItems[timeTravelEvent.index].group.name != TtbEventGroup.TtbGroupFortune, timeTravelEvent.index);
            }
            // Glow and the tooltip are always updated here, since the optional flag defaults to
            // true.
            SetXofAKind(historyItems, sequenceType);
            // Holds the caller for four seconds after the animations.
            await System.Threading.Tasks.Task.Delay(4000);
        }

        /// <summary>
        /// wow fortune anim wild jojojoj
        /// </summary>
        /// <param name="needFortuneFuu">do you need fortune fuu?</param>
        private async System.Threading.Tasks.Task FortuneFoo(bool needFortuneFuu, int dayIndex)
        {
            // When false, nothing plays and the day keeps its current group.
            if (needFortuneFuu)
            {
                await _history.PostStateMachineEventAsync(States.FortuneAnim);
                // Both animations are awaited in order: the strip-wide fortune animation, then the
                // wild on this day.
                await _historyObjects.DayBlowFortuneList[dayIndex].PostStateMachineEventAsync(States.ShowWild);
                // Switched only after the animations, so the day takes the fortune group once the
                // wild has appeared.
                SetGroupForEvent(dayIndex, TtbEventGroup.TtbGroupFortune);
            }
        }

        /// <summary>
        /// Moves the strip down and arms _isStateAfterCollect, so the next InitialState slides the
        /// days one step before redrawing.
        /// </summary>
        public void CollectShowState()
        {
            History_HistoryDown();
            _isStateAfterCollect = true;
        }
        #region DayNodeState

        /// <summary>
        /// Fills day 0 from the event. Win is sent first, then the image load result is posted,
        /// which replaces Win with Default if the image fails, then the event's group is applied.
        /// </summary>
        private async System.Threading.Tasks.Task InitializeHistory0Day(TimeTravelEvent timeTravelEvent)
        {
            Day0Container_Win();
            await LoadImage(0, timeTravelEvent.imageUrl);
            SetGroupForEvent(0, timeTravelEvent.group.name);
        }

        /// <summary>
        /// Rebuilds days 1 to 4 from historyItems after loading their images; day 0 is left as is.
        /// Missed and CanFill days are emptied. Done days get their group, and wild days are shown
        /// as the fortune group except at skipIndexForWild. Days of any other item type are not
        /// changed.
        /// </summary>
        private async System.Threading.Tasks.Task InitializeHistory(List<TtbHistoryItem> historyItems, int skipIndexForWild = -1)
        {
            await LoadImagesForHistory(historyItems);
            // Day 0 is skipped; InitializeHistory0Day or the Today/Next events handle it.
            for (var i = 1; i < 5; i++)
            {
                var historyItem = historyItems[i];
                var dayContainer = _historyObjects.DayContainerList[i];

                switch (historyItem.itemType)
                {
                    case TtbHistoryItemType.Missed:
                    case TtbHistoryItemType.CanFill:
                        dayContainer.PostStateMachineEvent(States.Empty);
                        break;
                    case TtbHistoryItemType.Done:
                        // Example: day 2 is Done, wild, with group X. With skipIndexForWild -1 it
                        // gets the fortune group; with skipIndexForWild 2 it gets X.
                        SetGroupForEvent(i, skipIndexForWild != i && historyItem.wild ? TtbEventGroup.TtbGroupFortune : historyItem.group.name);
                        break;
                }
            }
        }

        /// <summary>
        /// Loads images only for Done days among 1 to 4, one at a time. Each load also sets that
        /// day's container to Win or Default through LoadImage.
        /// </summary>
        private async System.Threading.Tasks.Task LoadImagesForHistory(List<TtbHistoryItem> historyItems)
        {
            for (var i = 1; i < 5; i++)
            {
                if (historyItems[i].itemType == TtbHistoryItemType.Done)
                {
                    await LoadImage(i, historyItems[i].imageUrl);
                }
            }
        }

        /// <summary>
        /// sets the group state of the day's frame and group
        /// </summary>
        /// <param name="dayId">id day</param>
        /// <param name="ttbEventGroup">id group</param>
        private void SetGroupForEvent(int dayId, TtbEventGroup ttbEventGroup)
        {
            // Both nodes get the same mapped state, so a day's frame and group change together.
            _historyObjects.DayGroupFrameList[dayId].PostStateMachineEvent(TtbHelper.GroupStateMap[ttbEventGroup]);
            _historyObjects.DayGroupList[dayId].PostStateMachineEvent(TtbHelper.GroupStateMap[ttbEventGroup]);
        }

        /// <summary>
        /// Loads an image into the day's icon node, then posts Win to its container on success or
        /// Default on failure.
        /// </summary>
        private async System.Threading.Tasks.Task LoadImage(int dayId, string imageUrl)
        {
            var isSetImageSuccess = await _loadImageHelper.LoadImageAsync(_historyObjects.DayIconList[dayId],
                imageUrl);
            var dayContainerState = isSetImageSuccess ? States.Win : States.Default;
            _historyObjects.DayContainerList[dayId].PostStateMachineEvent(dayContainerState);
        }
        #endregion DayNodeState
        #region TooltipNodeState

        /// <summary>
        /// Sets each of the five days to GlowIcon if it is in the sequence and glow is allowed, and
        /// to StandIcon otherwise. With glow allowed, it also updates the tooltip. Example: with
        /// inSequence true, true, false, false, false and glow allowed, days 0 and 1 glow.
        /// </summary>
        private void SetXofAKind(List<TtbHistoryItem> historyItems, TtbSequenceItemType sequenceType, bool glowAwailable = true)
        {
            for (var i = 0; i < 5; i++)
            {
                SetGlowForDay(i, historyItems[i].inSequence && glowAwailable);
            }

            // With glow not allowed, the tooltip keeps its previous state and text.
            if (glowAwailable)
            {
                RunSequenceTooltipAnimation(sequenceType);
            }
        }

        /// <summary>
        /// Declared async void, so callers do not wait for the tooltip change. It always sets Glow
        /// or Stand. Only when the sequence type differs from the last one does it hide the old
        /// text (except on the first call), switch all four text nodes and show them again.
        /// </summary>
        private async void RunSequenceTooltipAnimation(TtbSequenceItemType sequenceType)
        {
            // Any sequence other than None makes the tooltip glow.
            if (sequenceType != TtbSequenceItemType.None)
                ToolTip_GlowTooltip();
            else
                ToolTip_StandTooltip();
            // On the first call _lastSequenceItemType is null, so any type counts as different.
            var isOtherSequenceType = sequenceType != _lastSequenceItemType;
            if (isOtherSequenceType)
            {
                // Awaited, so the text switches only after the old text has hidden.
                if (_lastSequenceItemType != null)
                    await _toolTip.PostStateMachineEventAsync(States.ChangeTooltipHide);
                foreach (var sequenceItem in _sequenceItems)
                {
                    sequenceItem.PostStateMachineEvent(TtbHelper.SequenceMap[sequenceType]);
                }
                _toolTip.PostStateMachineEvent(States.ChangeTooltipShow);
                // Recorded after the await, once the new text has been sent.
                _lastSequenceItemType = sequenceType;
            }
        }

        /// <summary>
        /// Sends GlowIcon or StandIcon to one day's top node.
        /// </summary>
        private void SetGlowForDay(int dayId, bool glowing)
        {
            _historyObjects.DayList[dayId].PostStateMachineEvent(glowing ? States.GlowIcon : States.StandIcon);
        }
        #endregion TooltipNodeState
        #endregion StateInitializations

        /// <summary>
        /// Public one-line wrappers. Each sends one event directly to one node's state machine
        /// through SendEvent, whereas the private flow above uses PostStateMachineEvent or its
        /// async form. The wrappers keep no fields and leave the flow's own state unchanged.
        /// </summary>
        public void History_FortuneHide()
        {
            _history.StateMachine.SendEvent(States.FortuneHide);
        }

        public void History_FortuneAnim()
        {
            _history.StateMachine.SendEvent(States.FortuneAnim);
        }

        /// <summary>
        /// Also sent by CollectTodayState right after the awaited explosion.
        /// </summary>
        public void History_IconExplosionHide()
        {
            _history.StateMachine.SendEvent(States.IconExplosionHide);
        }

        public void History_IconExplosion()
        {
            _history.StateMachine.SendEvent(States.IconExplosion);
        }

        public void History_HideIcon()
        {
            _history.StateMachine.SendEvent(States.HideIcon);
        }

        public void History_FlyingIcon()
        {
            _history.StateMachine.SendEvent(States.FlyingIcon);
        }

        /// <summary>
        /// Also sent by InitialState after the layout.
        /// </summary>
        public void History_HistoryShow()
        {
            _history.StateMachine.SendEvent(States.HistoryShow);
        }

        /// <summary>
        /// Also used by SpinStateInit and CollectShowState.
        /// </summary>
        public void History_HistoryDown()
        {
            _history.StateMachine.SendEvent(States.HistoryDown);
        }

        /// <summary>
        /// Also used by CollectTodayState before the collect animation.
        /// </summary>
        public void History_HistoryBack()
        {
            _history.StateMachine.SendEvent(States.HistoryBack);
        }

        /// <summary>
        /// Day 4 wrappers start here. _day4 is DayList[4], the node SetGlowForDay uses for day 4.
        /// WinIcon reaches it only through this wrapper.
        /// </summary>
        public void Day4_StandIcon()
        {
            _day4.StateMachine.SendEvent(States.StandIcon);
        }

        public void Day4_GlowIcon()
        {
            _day4.StateMachine.SendEvent(States.GlowIcon);
        }

        public void Day4_WinIcon()
        {
            _day4.StateMachine.SendEvent(States.WinIcon);
        }

        /// <summary>
        /// _day4Container is DayContainerList[4]. The private flow never sends it Today, Next or
        /// Missed; those events reach it only through these wrappers.
        /// </summary>
        public void Day4Container_Default()
        {
            _day4Container.StateMachine.SendEvent(States.Default);
        }

        public void Day4Container_Today()
        {
            _day4Container.StateMachine.SendEvent(States.Today);
        }

        public void Day4Container_Empty()
        {
            _day4Container.StateMachine.SendEvent(States.Empty);
        }

        public void Day4Container_Next()
        {
            _day4Container.StateMachine.SendEvent(States.Next);
        }

        public void Day4Container_Missed()
        {
            _day4Container.StateMachine.SendEvent(States.Missed);
        }

        public void Day4Container_Win()
        {
            _day4Container.StateMachine.SendEvent(States.Win);
        }

        /// <summary>
        /// OneStepMove posts the same Move event to this container along with the other four.
        /// </summary>
        public void Day4Container_Move()
        {
            _day4Container.StateMachine.SendEvent(States.Move);
        }

        public void Day4Container_Fill()
        {
            _day4Container.StateMachine.SendEvent(States.Fill);
        }

        /// <summary>
        /// The per-day groupDayContainer node is not in any per-day list, so only these wrappers
        /// send it events.
        /// </summary>
        public void Day4ContainergroupDayContainer_Hide()
        {
            _day4ContainergroupDayContainer.StateMachine.SendEvent(States.Hide);
        }

        public void Day4ContainergroupDayContainer_BrightLightsCity()
        {
            _day4ContainergroupDayContainer.StateMachine.SendEvent(States.BrightLightsCity);
        }

        public void Day4ContainergroupDayContainer_EarlyDays()
        {
            _day4ContainergroupDayContainer.StateMachine.SendEvent(States.EarlyDays);
        }

        public void Day4ContainergroupDayContainer_RisingStars()
        {
            _day4ContainergroupDayContainer.StateMachine.SendEvent(States.RisingStars);
        }

        public void Day4ContainergroupDayContainer_VivaLasVegas()
        {
            _day4ContainergroupDayContainer.StateMachine.SendEvent(States.VivaLasVegas);
        }

        public void Day4ContainergroupDayContainer_VirtualHighlights()
        {
            _day4ContainergroupDayContainer.StateMachine.SendEvent(States.VirtualHighlights);
        }

        public void Day4ContainergroupDayContainer_Wild()
        {
            _day4ContainergroupDayContainer.StateMachine.SendEvent(States.Wild);
        }

        /// <summary>
        /// _day4ContainerGroupFrame is DayGroupFrameList[4]. SetGroupForEvent drives it, and
        /// OneStepMove hides it during the slide when day 4 was not Done.
        /// </summary>
        public void Day4ContainerGroupFrame_Hide()
        {
            _day4ContainerGroupFrame.StateMachine.SendEvent(States.Hide);
        }

        public void Day4ContainerGroupFrame_BrightLightsCity()
        {
            _day4ContainerGroupFrame.StateMachine.SendEvent(States.BrightLightsCity);
        }

        public void Day4ContainerGroupFrame_EarlyDays()
        {
            _day4ContainerGroupFrame.StateMachine.SendEvent(States.EarlyDays);
        }

        public void Day4ContainerGroupFrame_RisingStars()
        {
            _day4ContainerGroupFrame.StateMachine.SendEvent(States.RisingStars);
        }

        public void Day4ContainerGroupFrame_VivaLasVegas()
        {
            _day4ContainerGroupFrame.StateMachine.SendEvent(States.VivaLasVegas);
        }

        public void Day4ContainerGroupFrame_VirtualHighlights()
        {
            _day4ContainerGroupFrame.StateMachine.SendEvent(States.VirtualHighlights);
        }

        public void Day4ContainerGroupFrame_Wild()
        {
            _day4ContainerGroupFrame.StateMachine.SendEvent(States.Wild);
        }

        /// <summary>
        /// _day4ContainerGroup is DayGroupList[4]; SetGroupForEvent sends it the same state as the
        /// frame.
        /// </summary>
        public void Day4ContainerGroup_Hide()
        {
            _day4ContainerGroup.StateMachine.SendEvent(States.Hide);
        }

        public void Day4ContainerGroup_BrightLightsCity()
        {
            _day4ContainerGroup.StateMachine.SendEvent(States.BrightLightsCity);
        }

        public void Day4ContainerGroup_EarlyDays()
        {
            _day4ContainerGroup.StateMachine.SendEvent(States.EarlyDays);
        }

        public void Day4ContainerGroup_RisingStars()
        {
            _day4ContainerGroup.StateMachine.SendEvent(States.RisingStars);
        }

        public void Day4ContainerGroup_VivaLasVegas()
        {
            _day4ContainerGroup.StateMachine.SendEvent(States.VivaLasVegas);
        }

        public void Day4ContainerGroup_VirtualHighlights()
        {
            _day4ContainerGroup.StateMachine.SendEvent(States.VirtualHighlights);
        }

        public void Day4ContainerGroup_Wild()
        {
            _day4ContainerGroup.StateMachine.SendEvent(States.Wild);
        }

        /// <summary>
        /// _day4ContainerfillStatesContainer is FillStatesList[4], which FixGlowAnimation restarts.
        /// FillInit, FillState and HideFillBtn reach it only here.
        /// </summary>
        public void Day4ContainerfillStatesContainer_FillInit()
        {
            _day4ContainerfillStatesContainer.StateMachine.SendEvent(States.FillInit);
        }

        public void Day4ContainerfillStatesContainer_FillState()
        {
            _day4ContainerfillStatesContainer.StateMachine.SendEvent(States.FillState);
        }

        public void Day4ContainerfillStatesContainer_HideFillBtn()
        {
            _day4ContainerfillStatesContainer.StateMachine.SendEvent(States.HideFillBtn);
        }

        /// <summary>
        /// The node is DayFillButtonList[4], whose click sets LastClickedFillDayIndex to 4.
        /// </summary>
        public void Day4ContainerfillStatesContainerfillSmButton_Up()
        {
            _day4ContainerfillStatesContainerfillSmButton.StateMachine.SendEvent(States.Up);
        }

        /// <summary>
        /// _day4blow_icon is DayFillBlowIconList[4]; CollectTodayState awaits its ShowGlowAnim on a
        /// TtbBonusRequest collect for day 4.
        /// </summary>
        public void Day4blowIcon_DefaultGlowAnim()
        {
            _day4blow_icon.StateMachine.SendEvent(States.DefaultGlowAnim);
        }

        public void Day4blowIcon_ShowGlowAnim()
        {
            _day4blow_icon.StateMachine.SendEvent(States.ShowGlowAnim);
        }

        /// <summary>
        /// _day4blow_icon_fortune is DayBlowFortuneList[4], which FortuneFoo sends ShowWild for day
        /// 4.
        /// </summary>
        public void Day4blowIconFortune_DefaultWild()
        {
            _day4blow_icon_fortune.StateMachine.SendEvent(States.DefaultWild);
        }

        public void Day4blowIconFortune_ShowWild()
        {
            _day4blow_icon_fortune.StateMachine.SendEvent(States.ShowWild);
        }

        /// <summary>
        /// Day 3 wrappers, laid out like day 4's. Every list in TtbHistoryObjects holds these nodes
        /// at index 3.
        /// </summary>
        public void Day3_StandIcon()
        {
            _day3.StateMachine.SendEvent(States.StandIcon);
        }

        public void Day3_GlowIcon()
        {
            _day3.StateMachine.SendEvent(States.GlowIcon);
        }

        public void Day3_WinIcon()
        {
            _day3.StateMachine.SendEvent(States.WinIcon);
        }

        public void Day3Container_Default()
        {
            _day3Container.StateMachine.SendEvent(States.Default);
        }

        public void Day3Container_Today()
        {
            _day3Container.StateMachine.SendEvent(States.Today);
        }

        /// <summary>
        /// The same event that InitializeHistory posts when day 3 is Missed or CanFill.
        /// </summary>
        public void Day3Container_Empty()
        {
            _day3Container.StateMachine.SendEvent(States.Empty);
        }

        public void Day3Container_Next()
        {
            _day3Container.StateMachine.SendEvent(States.Next);
        }

        public void Day3Container_Missed()
        {
            _day3Container.StateMachine.SendEvent(States.Missed);
        }

        public void Day3Container_Win()
        {
            _day3Container.StateMachine.SendEvent(States.Win);
        }

        public void Day3Container_Move()
        {
            _day3Container.StateMachine.SendEvent(States.Move);
        }

        public void Day3Container_Fill()
        {
            _day3Container.StateMachine.SendEvent(States.Fill);
        }

        public void Day3ContainergroupDayContainer_Hide()
        {
            _day3ContainergroupDayContainer.StateMachine.SendEvent(States.Hide);
        }

        public void Day3ContainergroupDayContainer_BrightLightsCity()
        {
            _day3ContainergroupDayContainer.StateMachine.SendEvent(States.BrightLightsCity);
        }

        public void Day3ContainergroupDayContainer_EarlyDays()
        {
            _day3ContainergroupDayContainer.StateMachine.SendEvent(States.EarlyDays);
        }

        public void Day3ContainergroupDayContainer_RisingStars()
        {
            _day3ContainergroupDayContainer.StateMachine.SendEvent(States.RisingStars);
        }

        public void Day3ContainergroupDayContainer_VivaLasVegas()
        {
            _day3ContainergroupDayContainer.StateMachine.SendEvent(States.VivaLasVegas);
        }

        public void Day3ContainergroupDayContainer_VirtualHighlights()
        {
            _day3ContainergroupDayContainer.StateMachine.SendEvent(States.VirtualHighlights);
        }

        public void Day3ContainergroupDayContainer_Wild()
        {
            _day3ContainergroupDayContainer.StateMachine.SendEvent(States.Wild);
        }

        public void Day3ContainerGroupFrame_Hide()
        {
            _day3ContainerGroupFrame.StateMachine.SendEvent(States.Hide);
        }

        public void Day3ContainerGroupFrame_BrightLightsCity()
        {
            _day3ContainerGroupFrame.StateMachine.SendEvent(States.BrightLightsCity);
        }

        public void Day3ContainerGroupFrame_EarlyDays()
        {
            _day3ContainerGroupFrame.StateMachine.SendEvent(States.EarlyDays);
        }

        public void Day3ContainerGroupFrame_RisingStars()
        {
            _day3ContainerGroupFrame.StateMachine.SendEvent(States.RisingStars);
        }

        public void Day3ContainerGroupFrame_VivaLasVegas()
        {
            _day3ContainerGroupFrame.StateMachine.SendEvent(States.VivaLasVegas);
        }

        public void Day3ContainerGroupFrame_VirtualHighlights()
        {
            _day3ContainerGroupFrame.StateMachine.SendEvent(States.VirtualHighlights);
        }

        public void Day3ContainerGroupFrame_Wild()
        {
            _day3ContainerGroupFrame.StateMachine.SendEvent(States.Wild);
        }

        public void Day3ContainerGroup_Hide()
        {
            _day3ContainerGroup.StateMachine.SendEvent(States.Hide);
        }

        public void Day3ContainerGroup_BrightLightsCity()
        {
            _day3ContainerGroup.StateMachine.SendEvent(States.BrightLightsCity);
        }

        public void Day3ContainerGroup_EarlyDays()
        {
            _day3ContainerGroup.StateMachine.SendEvent(States.EarlyDays);
        }

        public void Day3ContainerGroup_RisingStars()
        {
            _day3ContainerGroup.StateMachine.SendEvent(States.RisingStars);
        }

        public void Day3ContainerGroup_VivaLasVegas()
        {
            _day3ContainerGroup.StateMachine.SendEvent(States.VivaLasVegas);
        }

        public void Day3ContainerGroup_VirtualHighlights()
        {
            _day3ContainerGroup.StateMachine.SendEvent(States.VirtualHighlights);
        }

        public void Day3ContainerGroup_Wild()
        {
            _day3ContainerGroup.StateMachine.SendEvent(States.Wild);
        }

        public void Day3ContainerfillStatesContainer_FillInit()
        {
            _day3ContainerfillStatesContainer.StateMachine.SendEvent(States.FillInit);
        }

        public void Day3ContainerfillStatesContainer_FillState()
        {
            _day3ContainerfillStatesContainer.StateMachine.SendEvent(States.FillState);
        }

        public void Day3ContainerfillStatesContainer_HideFillBtn()
        {
            _day3ContainerfillStatesContainer.StateMachine.SendEvent(States.HideFillBtn);
        }

        /// <summary>
        /// The node is DayFillButtonList[3], whose click sets LastClickedFillDayIndex to 3 and
        /// whose price comes from CurrencyInfos[2].
        /// </summary>
        public void Day3ContainerfillStatesContainerfillSmButton_Up()
        {
            _day3ContainerfillStatesContainerfillSmButton.StateMachine.SendEvent(States.Up);
        }

        public void Day3blowIcon_DefaultGlowAnim()
        {
            _day3blow_icon.StateMachine.SendEvent(States.DefaultGlowAnim);
        }

        public void Day3blowIcon_ShowGlowAnim()
        {
            _day3blow_icon.StateMachine.SendEvent(States.ShowGlowAnim);
        }

        public void Day3blowIconFortune_DefaultWild()
        {
            _day3blow_icon_fortune.StateMachine.SendEvent(States.DefaultWild);
        }

        public void Day3blowIconFortune_ShowWild()
        {
            _day3blow_icon_fortune.StateMachine.SendEvent(States.ShowWild);
        }

        /// <summary>
        /// Day 2 wrappers, at index 2 in the per-day lists.
        /// </summary>
        public void Day2_StandIcon()
        {
            _day2.StateMachine.SendEvent(States.StandIcon);
        }

        public void Day2_GlowIcon()
        {
            _day2.StateMachine.SendEvent(States.GlowIcon);
        }

        public void Day2_WinIcon()
        {
            _day2.StateMachine.SendEvent(States.WinIcon);
        }

        public void Day2Container_Default()
        {
            _day2Container.StateMachine.SendEvent(States.Default);
        }

        public void Day2Container_Today()
        {
            _day2Container.StateMachine.SendEvent(States.Today);
        }

        public void Day2Container_Empty()
        {
            _day2Container.StateMachine.SendEvent(States.Empty);
        }

        public void Day2Container_Next()
        {
            _day2Container.StateMachine.SendEvent(States.Next);
        }

        public void Day2Container_Missed()
        {
            _day2Container.StateMachine.SendEvent(States.Missed);
        }

        /// <summary>
        /// The same event that LoadImage posts for day 2 when its image loads.
        /// </summary>
        public void Day2Container_Win()
        {
            _day2Container.StateMachine.SendEvent(States.Win);
        }

        public void Day2Container_Move()
        {
            _day2Container.StateMachine.SendEvent(States.Move);
        }

        public void Day2Container_Fill()
        {
            _day2Container.StateMachine.SendEvent(States.Fill);
        }

        public void Day2ContainergroupDayContainer_Hide()
        {
            _day2ContainergroupDayContainer.StateMachine.SendEvent(States.Hide);
        }

        public void Day2ContainergroupDayContainer_BrightLightsCity()
        {
            _day2ContainergroupDayContainer.StateMachine.SendEvent(States.BrightLightsCity);
        }

        public void Day2ContainergroupDayContainer_EarlyDays()
        {
            _day2ContainergroupDayContainer.StateMachine.SendEvent(States.EarlyDays);
        }

        public void Day2ContainergroupDayContainer_RisingStars()
        {
            _day2ContainergroupDayContainer.StateMachine.SendEvent(States.RisingStars);
        }

        public void Day2ContainergroupDayContainer_VivaLasVegas()
        {
            _day2ContainergroupDayContainer.StateMachine.SendEvent(States.VivaLasVegas);
        }

        public void Day2ContainergroupDayContainer_VirtualHighlights()
        {
            _day2ContainergroupDayContainer.StateMachine.SendEvent(States.VirtualHighlights);
        }

        public void Day2ContainergroupDayContainer_Wild()
        {
            _day2ContainergroupDayContainer.StateMachine.SendEvent(States.Wild);
        }

        public void Day2ContainerGroupFrame_Hide()
        {
            _day2ContainerGroupFrame.StateMachine.SendEvent(States.Hide);
        }

        public void Day2ContainerGroupFrame_BrightLightsCity()
        {
            _day2ContainerGroupFrame.StateMachine.SendEvent(States.BrightLightsCity);
        }

        public void Day2ContainerGroupFrame_EarlyDays()
        {
            _day2ContainerGroupFrame.StateMachine.SendEvent(States.EarlyDays);
        }

        public void Day2ContainerGroupFrame_RisingStars()
        {
            _day2ContainerGroupFrame.StateMachine.SendEvent(States.RisingStars);
        }

        public void Day2ContainerGroupFrame_VivaLasVegas()
        {
            _day2ContainerGroupFrame.StateMachine.SendEvent(States.VivaLasVegas);
        }

        public void Day2ContainerGroupFrame_VirtualHighlights()
        {
            _day2ContainerGroupFrame.StateMachine.SendEvent(States.VirtualHighlights);
        }

        public void Day2ContainerGroupFrame_Wild()
        {
            _day2ContainerGroupFrame.StateMachine.SendEvent(States.Wild);
        }

        public void Day2ContainerGroup_Hide()
        {
            _day2ContainerGroup.StateMachine.SendEvent(States.Hide);
        }

        public void Day2ContainerGroup_BrightLightsCity()
        {
            _day2ContainerGroup.StateMachine.SendEvent(States.BrightLightsCity);
        }

        public void Day2ContainerGroup_EarlyDays()
        {
            _day2ContainerGroup.StateMachine.SendEvent(States.EarlyDays);
        }

        public void Day2ContainerGroup_RisingStars()
        {
            _day2ContainerGroup.StateMachine.SendEvent(States.RisingStars);
        }

        public void Day2ContainerGroup_VivaLasVegas()
        {
            _day2ContainerGroup.StateMachine.SendEvent(States.VivaLasVegas);
        }

        public void Day2ContainerGroup_VirtualHighlights()
        {
            _day2ContainerGroup.StateMachine.SendEvent(States.VirtualHighlights);
        }

        public void Day2ContainerGroup_Wild()
        {
            _day2ContainerGroup.StateMachine.SendEvent(States.Wild);
        }

        public void Day2ContainerfillStatesContainer_FillInit()
        {
            _day2ContainerfillStatesContainer.StateMachine.SendEvent(States.FillInit);
        }

        public void Day2ContainerfillStatesContainer_FillState()
        {
            _day2ContainerfillStatesContainer.StateMachine.SendEvent(States.FillState);
        }

        public void Day2ContainerfillStatesContainer_HideFillBtn()
        {
            _day2ContainerfillStatesContainer.StateMachine.SendEvent(States.HideFillBtn);
        }

        /// <summary>
        /// The node is DayFillButtonList[2], whose price comes from CurrencyInfos[1].
        /// </summary>
        public void Day2ContainerfillStatesContainerfillSmButton_Up()
        {
            _day2ContainerfillStatesContainerfillSmButton.StateMachine.SendEvent(States.Up);
        }

        public void Day2blowIcon_DefaultGlowAnim()
        {
            _day2blow_icon.StateMachine.SendEvent(States.DefaultGlowAnim);
        }

        public void Day2blowIcon_ShowGlowAnim()
        {
            _day2blow_icon.StateMachine.SendEvent(States.ShowGlowAnim);
        }

        public void Day2blowIconFortune_DefaultWild()
        {
            _day2blow_icon_fortune.StateMachine.SendEvent(States.DefaultWild);
        }

        public void Day2blowIconFortune_ShowWild()
        {
            _day2blow_icon_fortune.StateMachine.SendEvent(States.ShowWild);
        }

        /// <summary>
        /// Day 1 wrappers, at index 1. Day 1's fill button is the lowest one with a click handler.
        /// </summary>
        public void Day1_StandIcon()
        {
            _day1.StateMachine.SendEvent(States.StandIcon);
        }

        public void Day1_GlowIcon()
        {
            _day1.StateMachine.SendEvent(States.GlowIcon);
        }

        public void Day1_WinIcon()
        {
            _day1.StateMachine.SendEvent(States.WinIcon);
        }

        public void Day1Container_Default()
        {
            _day1Container.StateMachine.SendEvent(States.Default);
        }

        public void Day1Container_Today()
        {
            _day1Container.StateMachine.SendEvent(States.Today);
        }

        public void Day1Container_Empty()
        {
            _day1Container.StateMachine.SendEvent(States.Empty);
        }

        public void Day1Container_Next()
        {
            _day1Container.StateMachine.SendEvent(States.Next);
        }

        public void Day1Container_Missed()
        {
            _day1Container.StateMachine.SendEvent(States.Missed);
        }

        public void Day1Container_Win()
        {
            _day1Container.StateMachine.SendEvent(States.Win);
        }

        public void Day1Container_Move()
        {
            _day1Container.StateMachine.SendEvent(States.Move);
        }

        public void Day1Container_Fill()
        {
            _day1Container.StateMachine.SendEvent(States.Fill);
        }

        public void Day1ContainergroupDayContainer_Hide()
        {
            _day1ContainergroupDayContainer.StateMachine.SendEvent(States.Hide);
        }

        public void Day1ContainergroupDayContainer_BrightLightsCity()
        {
            _day1ContainergroupDayContainer.StateMachine.SendEvent(States.BrightLightsCity);
        }

        public void Day1ContainergroupDayContainer_EarlyDays()
        {
            _day1ContainergroupDayContainer.StateMachine.SendEvent(States.EarlyDays);
        }

        public void Day1ContainergroupDayContainer_RisingStars()
        {
            _day1ContainergroupDayContainer.StateMachine.SendEvent(States.RisingStars);
        }

        public void Day1ContainergroupDayContainer_VivaLasVegas()
        {
            _day1ContainergroupDayContainer.StateMachine.SendEvent(States.VivaLasVegas);
        }

        public void Day1ContainergroupDayContainer_VirtualHighlights()
        {
            _day1ContainergroupDayContainer.StateMachine.SendEvent(States.VirtualHighlights);
        }

        public void Day1ContainergroupDayContainer_Wild()
        {
            _day1ContainergroupDayContainer.StateMachine.SendEvent(States.Wild);
        }

        public void Day1ContainerGroupFrame_Hide()
        {
            _day1ContainerGroupFrame.StateMachine.SendEvent(States.Hide);
        }

        public void Day1ContainerGroupFrame_BrightLightsCity()
        {
            _day1ContainerGroupFrame.StateMachine.SendEvent(States.BrightLightsCity);
        }

        public void Day1ContainerGroupFrame_EarlyDays()
        {
            _day1ContainerGroupFrame.StateMachine.SendEvent(States.EarlyDays);
        }

        public void Day1ContainerGroupFrame_RisingStars()
        {
            _day1ContainerGroupFrame.StateMachine.SendEvent(States.RisingStars);
        }

        public void Day1ContainerGroupFrame_VivaLasVegas()
        {
            _day1ContainerGroupFrame.StateMachine.SendEvent(States.VivaLasVegas);
        }

        public void Day1ContainerGroupFrame_VirtualHighlights()
        {
            _day1ContainerGroupFrame.StateMachine.SendEvent(States.VirtualHighlights);
        }

        public void Day1ContainerGroupFrame_Wild()
        {
            _day1ContainerGroupFrame.StateMachine.SendEvent(States.Wild);
        }

        public void Day1ContainerGroup_Hide()
        {
            _day1ContainerGroup.StateMachine.SendEvent(States.Hide);
        }

        public void Day1ContainerGroup_BrightLightsCity()
        {
            _day1ContainerGroup.StateMachine.SendEvent(States.BrightLightsCity);
        }

        public void Day1ContainerGroup_EarlyDays()
        {
            _day1ContainerGroup.StateMachine.SendEvent(States.EarlyDays);
        }

        public void Day1ContainerGroup_RisingStars()
        {
            _day1ContainerGroup.StateMachine.SendEvent(States.RisingStars);
        }

        public void Day1ContainerGroup_VivaLasVegas()
        {
            _day1ContainerGroup.StateMachine.SendEvent(States.VivaLasVegas);
        }

        public void Day1ContainerGroup_VirtualHighlights()
        {
            _day1ContainerGroup.StateMachine.SendEvent(States.VirtualHighlights);
        }

        public void Day1ContainerGroup_Wild()
        {
            _day1ContainerGroup.StateMachine.SendEvent(States.Wild);
        }

        public void Day1ContainerfillStatesContainer_FillInit()
        {
            _day1ContainerfillStatesContainer.StateMachine.SendEvent(States.FillInit);
        }

        public void Day1ContainerfillStatesContainer_FillState()
        {
            _day1ContainerfillStatesContainer.StateMachine.SendEvent(States.FillState);
        }

        public void Day1ContainerfillStatesContainer_HideFillBtn()
        {
            _day1ContainerfillStatesContainer.StateMachine.SendEvent(States.HideFillBtn);
        }

        /// <summary>
        /// The node is DayFillButtonList[1], whose price comes from CurrencyInfos[0].
        /// </summary>
        public void Day1ContainerfillStatesContainerfillSmButton_Up()
        {
            _day1ContainerfillStatesContainerfillSmButton.StateMachine.SendEvent(States.Up);
        }

        public void Day1blowIcon_DefaultGlowAnim()
        {
            _day1blow_icon.StateMachine.SendEvent(States.DefaultGlowAnim);
        }

        public void Day1blowIcon_ShowGlowAnim()
        {
            _day1blow_icon.StateMachine.SendEvent(States.ShowGlowAnim);
        }

        public void Day1blowIconFortune_DefaultWild()
        {
            _day1blow_icon_fortune.StateMachine.SendEvent(States.DefaultWild);
        }

        public void Day1blowIconFortune_ShowWild()
        {
            _day1blow_icon_fortune.StateMachine.SendEvent(States.ShowWild);
        }

        /// <summary>
        /// Day 0 wrappers, at index 0: the day the regular collect animation fills. Its fill button
        /// has no click handler, and SetFillItem has no price entry for it.
        /// </summary>
        public void Day0_StandIcon()
        {
            _day0.StateMachine.SendEvent(States.StandIcon);
        }

        public void Day0_GlowIcon()
        {
            _day0.StateMachine.SendEvent(States.GlowIcon);
        }

        public void Day0_WinIcon()
        {
            _day0.StateMachine.SendEvent(States.WinIcon);
        }

        public void Day0Container_Default()
        {
            _day0Container.StateMachine.SendEvent(States.Default);
        }

        /// <summary>
        /// AfterBuyState calls this when the bonus is available.
        /// </summary>
        public void Day0Container_Today()
        {
            _day0Container.StateMachine.SendEvent(States.Today);
        }

        public void Day0Container_Empty()
        {
            _day0Container.StateMachine.SendEvent(States.Empty);
        }

        /// <summary>
        /// AfterBuyState calls this when the bonus is not available.
        /// </summary>
        public void Day0Container_Next()
        {
            _day0Container.StateMachine.SendEvent(States.Next);
        }

        public void Day0Container_Missed()
        {
            _day0Container.StateMachine.SendEvent(States.Missed);
        }

        /// <summary>
        /// InitializeHistory0Day calls this before loading the day 0 image.
        /// </summary>
        public void Day0Container_Win()
        {
            _day0Container.StateMachine.SendEvent(States.Win);
        }

        public void Day0Container_Move()
        {
            _day0Container.StateMachine.SendEvent(States.Move);
        }

        public void Day0Container_Fill()
        {
            _day0Container.StateMachine.SendEvent(States.Fill);
        }

        public void Day0ContainergroupDayContainer_Hide()
        {
            _day0ContainergroupDayContainer.StateMachine.SendEvent(States.Hide);
        }

        public void Day0ContainergroupDayContainer_BrightLightsCity()
        {
            _day0ContainergroupDayContainer.StateMachine.SendEvent(States.BrightLightsCity);
        }

        public void Day0ContainergroupDayContainer_EarlyDays()
        {
            _day0ContainergroupDayContainer.StateMachine.SendEvent(States.EarlyDays);
        }

        public void Day0ContainergroupDayContainer_RisingStars()
        {
            _day0ContainergroupDayContainer.StateMachine.SendEvent(States.RisingStars);
        }

        public void Day0ContainergroupDayContainer_VivaLasVegas()
        {
            _day0ContainergroupDayContainer.StateMachine.SendEvent(States.VivaLasVegas);
        }

        public void Day0ContainergroupDayContainer_VirtualHighlights()
        {
            _day0ContainergroupDayContainer.StateMachine.SendEvent(States.VirtualHighlights);
        }

        public void Day0ContainergroupDayContainer_Wild()
        {
            _day0ContainergroupDayContainer.StateMachine.SendEvent(States.Wild);
        }

        public void Day0ContainerGroupFrame_Hide()
        {
            _day0ContainerGroupFrame.StateMachine.SendEvent(States.Hide);
        }

        public void Day0ContainerGroupFrame_BrightLightsCity()
        {
            _day0ContainerGroupFrame.StateMachine.SendEvent(States.BrightLightsCity);
        }

        public void Day0ContainerGroupFrame_EarlyDays()
        {
            _day0ContainerGroupFrame.StateMachine.SendEvent(States.EarlyDays);
        }

        public void Day0ContainerGroupFrame_RisingStars()
        {
            _day0ContainerGroupFrame.StateMachine.SendEvent(States.RisingStars);
        }

        public void Day0ContainerGroupFrame_VivaLasVegas()
        {
            _day0ContainerGroupFrame.StateMachine.SendEvent(States.VivaLasVegas);
        }

        public void Day0ContainerGroupFrame_VirtualHighlights()
        {
            _day0ContainerGroupFrame.StateMachine.SendEvent(States.VirtualHighlights);
        }

        public void Day0ContainerGroupFrame_Wild()
        {
            _day0ContainerGroupFrame.StateMachine.SendEvent(States.Wild);
        }

        public void Day0ContainerGroup_Hide()
        {
            _day0ContainerGroup.StateMachine.SendEvent(States.Hide);
        }

        public void Day0ContainerGroup_BrightLightsCity()
        {
            _day0ContainerGroup.StateMachine.SendEvent(States.BrightLightsCity);
        }

        public void Day0ContainerGroup_EarlyDays()
        {
            _day0ContainerGroup.StateMachine.SendEvent(States.EarlyDays);
        }

        public void Day0ContainerGroup_RisingStars()
        {
            _day0ContainerGroup.StateMachine.SendEvent(States.RisingStars);
        }

        public void Day0ContainerGroup_VivaLasVegas()
        {
            _day0ContainerGroup.StateMachine.SendEvent(States.VivaLasVegas);
        }

        public void Day0ContainerGroup_VirtualHighlights()
        {
            _day0ContainerGroup.StateMachine.SendEvent(States.VirtualHighlights);
        }

        public void Day0ContainerGroup_Wild()
        {
            _day0ContainerGroup.StateMachine.SendEvent(States.Wild);
        }

        public void Day0ContainerfillStatesContainer_FillInit()
        {
            _day0ContainerfillStatesContainer.StateMachine.SendEvent(States.FillInit);
        }

        public void Day0ContainerfillStatesContainer_FillState()
        {
            _day0ContainerfillStatesContainer.StateMachine.SendEvent(States.FillState);
        }

        public void Day0ContainerfillStatesContainer_HideFillBtn()
        {
            _day0ContainerfillStatesContainer.StateMachine.SendEvent(States.HideFillBtn);
        }

        public void Day0ContainerfillStatesContainerfillSmButton_Up()
        {
            _day0ContainerfillStatesContainerfillSmButton.StateMachine.SendEvent(States.Up);
        }

        public void Day0blowIcon_DefaultGlowAnim()
        {
            _day0blow_icon.StateMachine.SendEvent(States.DefaultGlowAnim);
        }

        public void Day0blowIcon_ShowGlowAnim()
        {
            _day0blow_icon.StateMachine.SendEvent(States.ShowGlowAnim);
        }

        public void Day0blowIconFortune_DefaultWild()
        {
            _day0blow_icon_fortune.StateMachine.SendEvent(States.DefaultWild);
        }

        public void Day0blowIconFortune_ShowWild()
        {
            _day0blow_icon_fortune.StateMachine.SendEvent(States.ShowWild);
        }

        /// <summary>
        /// Tooltip wrappers. RunSequenceTooltipAnimation calls StandTooltip and GlowTooltip, and
        /// posts ChangeTooltipShow and ChangeTooltipHide itself.
        /// </summary>
        public void ToolTip_StandTooltip()
        {
            _toolTip.StateMachine.SendEvent(States.StandTooltip);
        }

        public void ToolTip_ChangeTooltipShow()
        {
            _toolTip.StateMachine.SendEvent(States.ChangeTooltipShow);
        }

        public void ToolTip_GlowTooltip()
        {
            _toolTip.StateMachine.SendEvent(States.GlowTooltip);
        }

        public void ToolTip_ChangeTooltipHide()
        {
            _toolTip.StateMachine.SendEvent(States.ChangeTooltipHide);
        }

        /// <summary>
        /// Each sequence text wrapper sends one fixed state. RunSequenceTooltipAnimation instead
        /// maps the sequence type through SequenceMap and sends the result to all four text nodes
        /// at once.
        /// </summary>
        public void SequenceTxt_2ofAKind()
        {
            _sequenceTxt.StateMachine.SendEvent(States.N2ofAKind);
        }

        public void SequenceTxt_3ofAKind()
        {
            _sequenceTxt.StateMachine.SendEvent(States.N3ofAKind);
        }

        public void SequenceTxt_4ofAKind()
        {
            _sequenceTxt.StateMachine.SendEvent(States.N4ofAKind);
        }

        public void SequenceTxt_5ofAKind()
        {
            _sequenceTxt.StateMachine.SendEvent(States.N5ofAKind);
        }

        public void SequenceTxt_5Wilds()
        {
            _sequenceTxt.StateMachine.SendEvent(States.N5Wilds);
        }

        public void SequenceTxt_SequenceMultiplayer()
        {
            _sequenceTxt.StateMachine.SendEvent(States.SequenceMultiplayer);
        }

        /// <summary>
        /// _multiplayerTxt is one of the four nodes in _sequenceItems.
        /// </summary>
        public void MultiplayerTxt_2ofAKind()
        {
            _multiplayerTxt.StateMachine.SendEvent(States.N2ofAKind);
        }

        public void MultiplayerTxt_3ofAKind()
        {
            _multiplayerTxt.StateMachine.SendEvent(States.N3ofAKind);
        }

        public void MultiplayerTxt_4ofAKind()
        {
            _multiplayerTxt.StateMachine.SendEvent(States.N4ofAKind);
        }

        public void MultiplayerTxt_5ofAKind()
        {
            _multiplayerTxt.StateMachine.SendEvent(States.N5ofAKind);
        }

        public void MultiplayerTxt_5Wilds()
        {
            _multiplayerTxt.StateMachine.SendEvent(States.N5Wilds);
        }

        public void MultiplayerTxt_SequenceMultiplayer()
        {
            _multiplayerTxt.StateMachine.SendEvent(States.SequenceMultiplayer);
        }

        /// <summary>
        /// _percentAmount is one of the four nodes in _sequenceItems.
        /// </summary>
        public void PercentAmount_2ofAKind()
        {
            _percentAmount.StateMachine.SendEvent(States.N2ofAKind);
        }

        public void PercentAmount_3ofAKind()
        {
            _percentAmount.StateMachine.SendEvent(States.N3ofAKind);
        }

        public void PercentAmount_4ofAKind()
        {
            _percentAmount.StateMachine.SendEvent(States.N4ofAKind);
        }

        public void PercentAmount_5ofAKind()
        {
            _percentAmount.StateMachine.SendEvent(States.N5ofAKind);
        }

        public void PercentAmount_5Wilds()
        {
            _percentAmount.StateMachine.SendEvent(States.N5Wilds);
        }

        public void PercentAmount_SequenceMultiplayer()
        {
            _percentAmount.StateMachine.SendEvent(States.SequenceMultiplayer);
        }

        /// <summary>
        /// _xofAKind is one of the four nodes in _sequenceItems; its scene id is spelled XofAKind.
        /// </summary>
        public void XofAKind_2ofAKind()
        {
            _xofAKind.StateMachine.SendEvent(States.N2ofAKind);
        }

        public void XofAKind_3ofAKind()
        {
            _xofAKind.StateMachine.SendEvent(States.N3ofAKind);
        }

        public void XofAKind_4ofAKind()
        {
            _xofAKind.StateMachine.SendEvent(States.N4ofAKind);
        }

        public void XofAKind_5ofAKind()
        {
            _xofAKind.StateMachine.SendEvent(States.N5ofAKind);
        }

        public void XofAKind_5Wilds()
        {
            _xofAKind.StateMachine.SendEvent(States.N5Wilds);
        }

        public void XofAKind_SequenceMultiplayer()
        {
            _xofAKind.StateMachine.SendEvent(States.SequenceMultiplayer);
        }

        /// <summary>
        /// The info button's click goes to InfoClicked; this wrapper only sends it Up.
        /// </summary>
        public void InfoButton_Up()
        {
            _infoButton.StateMachine.SendEvent(States.Up);
        }

        /// <summary>
        /// The gallery button's click goes to GalleryClicked; this wrapper only sends it UpGallery.
        /// </summary>
        public void GalleryButton_UpGallery()
        {
            _galleryButton.StateMachine.SendEvent(States.UpGallery);
        }

        /// <summary>
        /// _blow_gallery is in no list, and these two wrappers are the only code here that sends it
        /// events.
        /// </summary>
        public void BlowGallery_DefaultBlowGalleryButton()
        {
            _blow_gallery.StateMachine.SendEvent(States.DefaultBlowGalleryButton);
        }

        public void BlowGallery_ShowBlowGalleryButton()
        {
            _blow_gallery.StateMachine.SendEvent(States.ShowBlowGalleryButton);
        }

        /// <summary>
        /// SpinStateAfterCollect chooses between these two after loading the flying icon image.
        /// </summary>
        public void PhotoIcon_Default()
        {
            _photoIcon.StateMachine.SendEvent(States.Default);
        }

        public void PhotoIcon_Photo()
        {
            _photoIcon.StateMachine.SendEvent(States.Photo);
        }

        /// <summary>
        /// _groupDayContainer, under the photo icon container, is the node CollectTodayState sets
        /// from the event group before the icon flies. Unlike the per-day group containers, it has
        /// no Hide wrapper.
        /// </summary>
        public void GroupDayContainer_BrightLightsCity()
        {
            _groupDayContainer.StateMachine.SendEvent(States.BrightLightsCity);
        }

        public void GroupDayContainer_EarlyDays()
        {
            _groupDayContainer.StateMachine.SendEvent(States.EarlyDays);
        }

        public void GroupDayContainer_RisingStars()
        {
            _groupDayContainer.StateMachine.SendEvent(States.RisingStars);
        }

        public void GroupDayContainer_VivaLasVegas()
        {
            _groupDayContainer.StateMachine.SendEvent(States.VivaLasVegas);
        }

        public void GroupDayContainer_VirtualHighlights()
        {
            _groupDayContainer.StateMachine.SendEvent(States.VirtualHighlights);
        }

        public void GroupDayContainer_Wild()
        {
            _groupDayContainer.StateMachine.SendEvent(States.Wild);
        }

#pragma warning disable 0108, 0114
    protected ControlNode _history;
    protected ControlNode _day4;
    protected ControlNode _day3;
    protected ControlNode _day2;
    protected ControlNode _day1;
    protected ControlNode _day0;
    protected ControlNode _toolTip;
    protected ButtonNode _galleryButton;
    protected ControlNode _blow_gallery;
    protected ContainerNode _photoIconContainer;
    protected ContainerNode _icon;
    protected ControlNode _sequenceTxt;
    protected ControlNode _multiplayerTxt;
    protected ControlNode _percentAmount;
    protected ControlNode _xofAKind;
    protected ButtonNode _infoButton;
    protected ControlNode _photoIcon;
    protected ControlNode _groupDayContainer;
    protected ControlNode _day4Container;
    protected ControlNode _day3Container;
    protected ControlNode _day2Container;
    protected ControlNode _day1Container;
    protected ControlNode _day0Container;
    protected ControlNode _day4blow_icon;
    protected ControlNode _day3blow_icon;
    protected ControlNode _day2blow_icon;
    protected ControlNode _day1blow_icon;
    protected ControlNode _day0blow_icon;
    protected ControlNode _day4blow_icon_fortune;
    protected ControlNode _day3blow_icon_fortune;
    protected ControlNode _day2blow_icon_fortune;
    protected ControlNode _day1blow_icon_fortune;
    protected ControlNode _day0blow_icon_fortune;
    /// <summary>
    /// Image target that SpinStateAfterCollect loads the event picture into.
    /// </summary>
    protected ContainerNode _flyingIconToHistory;
    protected ControlNode _day4ContainergroupDayContainer;
    protected ControlNode _day3ContainergroupDayContainer;
    protected ControlNode _day2ContainergroupDayContainer;
    protected ControlNode _day1ContainergroupDayContainer;
    protected ControlNode _day0ContainergroupDayContainer;
    protected ContainerNode _day4ContainerIcon;
    protected ContainerNode _day3ContainerIcon;
    protected ContainerNode _day2ContainerIcon;
    protected ContainerNode _day1ContainerIcon;
    protected ContainerNode _day0ContainerIcon;
    protected ControlNode _day4ContainerGroupFrame;
    protected ControlNode _day3ContainerGroupFrame;
    protected ControlNode _day2ContainerGroupFrame;
    protected ControlNode _day1ContainerGroupFrame;
    protected ControlNode _day0ContainerGroupFrame;
    protected ControlNode _day4ContainerGroup;
    protected ControlNode _day3ContainerGroup;
    protected ControlNode _day2ContainerGroup;
    protected ControlNode _day1ContainerGroup;
    protected ControlNode _day0ContainerGroup;
    protected ControlNode _day4ContainerfillStatesContainer;
    protected ControlNode _day3ContainerfillStatesContainer;
    protected ControlNode _day2ContainerfillStatesContainer;
    protected ControlNode _day1ContainerfillStatesContainer;
    protected ControlNode _day0ContainerfillStatesContainer;
    protected ContainerNode _day4blow_icon_fortuneblow_wild;
    protected ContainerNode _day3blow_icon_fortuneblow_wild;
    protected ContainerNode _day2blow_icon_fortuneblow_wild;
    protected ContainerNode _day1blow_icon_fortuneblow_wild;
    protected ContainerNode _day0blow_icon_fortuneblow_wild;
    protected ButtonNode _day4ContainerfillStatesContainerfillSmButton;
    protected ButtonNode _day3ContainerfillStatesContainerfillSmButton;
    protected ButtonNode _day2ContainerfillStatesContainerfillSmButton;
    protected ButtonNode _day1ContainerfillStatesContainerfillSmButton;
    protected ButtonNode _day0ContainerfillStatesContainerfillSmButton;
    protected BitmapTextNode _day4ContainerfillStatesContainerfillSmButtonfillBetTxt;
    protected BitmapTextNode _day3ContainerfillStatesContainerfillSmButtonfillBetTxt;
    protected BitmapTextNode _day2ContainerfillStatesContainerfillSmButtonfillBetTxt;
    protected BitmapTextNode _day1ContainerfillStatesContainerfillSmButtonfillBetTxt;
    protected BitmapTextNode _day0ContainerfillStatesContainerfillSmButtonfillBetTxt;
    protected BitmapTextNode _day4ContainerfillStatesContainerfillSmButtonfillBetTxtCoins;
    protected BitmapTextNode _day3ContainerfillStatesContainerfillSmButtonfillBetTxtCoins;
    protected BitmapTextNode _day2ContainerfillStatesContainerfillSmButtonfillBetTxtCoins;
    protected BitmapTextNode _day1ContainerfillStatesContainerfillSmButtonfillBetTxtCoins;
    protected BitmapTextNode _day0ContainerfillStatesContainerfillSmButtonfillBetTxtCoins;
#pragma warning restore 0108, 0114
    /// <summary>
    /// Resolves every node by id. Each search is scoped to a parent that has already been assigned,
    /// so a parent must be assigned before its children. The same ids, such as Container,
    /// blow_icon, Icon and fillSmButton, appear under every day, and the parent decides which day's
    /// node is found. base.InitializeComponents runs after all fields are set.
    /// </summary>
    protected override void InitializeComponents()
    {
      // The root of the lookups; every other node is searched for under _history or one of its
      // descendants.
      _history = _sceneObject.FindById<ControlNode>("history");
      _day4 = _history.FindById<ControlNode>("day4");
      _day3 = _history.FindById<ControlNode>("day3");
      _day2 = _history.FindById<ControlNode>("day2");
      _day1 = _history.FindById<ControlNode>("day1");
      _day0 = _history.FindById<ControlNode>("day0");
      _toolTip = _history.FindById<ControlNode>("toolTip");
      _galleryButton = _history.FindById<ButtonNode>("galleryButton");
      _blow_gallery = _history.FindById<ControlNode>("blow_gallery");
      _photoIconContainer = _history.FindById<ContainerNode>("photoIconContainer");
      _icon = _history.FindById<ContainerNode>("icon");
      // The tooltip texts and the info button are searched for under _toolTip, not _history.
      _sequenceTxt = _toolTip.FindById<ControlNode>("sequenceTxt");
      _multiplayerTxt = _toolTip.FindById<ControlNode>("multiplayerTxt");
      _percentAmount = _toolTip.FindById<ControlNode>("percentAmount");
      _xofAKind = _toolTip.FindById<ControlNode>("XofAKind");
      _infoButton = _toolTip.FindById<ButtonNode>("infoButton");
      // The photo icon and the event group container are searched for under _photoIconContainer.
      _photoIcon = _photoIconContainer.FindById<ControlNode>("photoIcon");
      _groupDayContainer = _photoIconContainer.FindById<ControlNode>("groupDayContainer");
      // Each day's Container is searched for under that day's node, so the five lookups with the
      // same id return five different nodes.
      _day4Container = _day4.FindById<ControlNode>("Container");
      _day3Container = _day3.FindById<ControlNode>("Container");
      _day2Container = _day2.FindById<ControlNode>("Container");
      _day1Container = _day1.FindById<ControlNode>("Container");
      _day0Container = _day0.FindById<ControlNode>("Container");
      _day4blow_icon = _day4.FindById<ControlNode>("blow_icon");
      _day3blow_icon = _day3.FindById<ControlNode>("blow_icon");
      _day2blow_icon = _day2.FindById<ControlNode>("blow_icon");
      _day1blow_icon = _day1.FindById<ControlNode>("blow_icon");
      _day0blow_icon = _day0.FindById<ControlNode>("blow_icon");
      _day4blow_icon_fortune = _day4.FindById<ControlNode>("blow_icon_fortune");
      _day3blow_icon_fortune = _day3.FindById<ControlNode>("blow_icon_fortune");
      _day2blow_icon_fortune = _day2.FindById<ControlNode>("blow_icon_fortune");
      _day1blow_icon_fortune = _day1.FindById<ControlNode>("blow_icon_fortune");
      _day0blow_icon_fortune = _day0.FindById<ControlNode>("blow_icon_fortune");
      // The flying icon is searched for under _photoIcon, which must be assigned above.
      _flyingIconToHistory = _photoIcon.FindById<ContainerNode>("flyingIconToHistory");
      _day4ContainergroupDayContainer = _day4Container.FindById<ControlNode>("groupDayContainer");
      _day3ContainergroupDayContainer = _day3Container.FindById<ControlNode>("groupDayContainer");
      _day2ContainergroupDayContainer = _day2Container.FindById<ControlNode>("groupDayContainer");
      _day1ContainergroupDayContainer = _day1Container.FindById<ControlNode>("groupDayContainer");
      _day0ContainergroupDayContainer = _day0Container.FindById<ControlNode>("groupDayContainer");
      _day4ContainerIcon = _day4Container.FindById<ContainerNode>("Icon");
      _day3ContainerIcon = _day3Container.FindById<ContainerNode>("Icon");
      _day2ContainerIcon = _day2Container.FindById<ContainerNode>("Icon");
      _day1ContainerIcon = _day1Container.FindById<ContainerNode>("Icon");
      _day0ContainerIcon = _day0Container.FindById<ContainerNode>("Icon");
      _day4ContainerGroupFrame = _day4Container.FindById<ControlNode>("GroupFrame");
      _day3ContainerGroupFrame = _day3Container.FindById<ControlNode>("GroupFrame");
      _day2ContainerGroupFrame = _day2Container.FindById<ControlNode>("GroupFrame");
      _day1ContainerGroupFrame = _day1Container.FindById<ControlNode>("GroupFrame");
      _day0ContainerGroupFrame = _day0Container.FindById<ControlNode>("GroupFrame");
      _day4ContainerGroup = _day4Container.FindById<ControlNode>("Group");
      _day3ContainerGroup = _day3Container.FindById<ControlNode>("Group");
      _day2ContainerGroup = _day2Container.FindById<ControlNode>("Group");
      _day1ContainerGroup = _day1Container.FindById<ControlNode>("Group");
      _day0ContainerGroup = _day0Container.FindById<ControlNode>("Group");
      _day4ContainerfillStatesContainer = _day4Container.FindById<ControlNode>("fillStatesContainer");
      _day3ContainerfillStatesContainer = _day3Container.FindById<ControlNode>("fillStatesContainer");
      _day2ContainerfillStatesContainer = _day2Container.FindById<ControlNode>("fillStatesContainer");
      _day1ContainerfillStatesContainer = _day1Container.FindById<ControlNode>("fillStatesContainer");
      _day0ContainerfillStatesContainer = _day0Container.FindById<ControlNode>("fillStatesContainer");
      _day4blow_icon_fortuneblow_wild = _day4blow_icon_fortune.FindById<ContainerNode>("blow_wild");
      _day3blow_icon_fortuneblow_wild = _day3blow_icon_fortune.FindById<ContainerNode>("blow_wild");
      _day2blow_icon_fortuneblow_wild = _day2blow_icon_fortune.FindById<ContainerNode>("blow_wild");
      _day1blow_icon_fortuneblow_wild = _day1blow_icon_fortune.FindById<ContainerNode>("blow_wild");
      _day0blow_icon_fortuneblow_wild = _day0blow_icon_fortune.FindById<ContainerNode>("blow_wild");
      // Fill buttons are searched for under each day's fill-state container; their two texts are
      // then searched for under the buttons.
      _day4ContainerfillStatesContainerfillSmButton = _day4ContainerfillStatesContainer.FindById<ButtonNode>("fillSmButton");
      _day3ContainerfillStatesContainerfillSmButton = _day3ContainerfillStatesContainer.FindById<ButtonNode>("fillSmButton");
      _day2ContainerfillStatesContainerfillSmButton = _day2ContainerfillStatesContainer.FindById<ButtonNode>("fillSmButton");
      _day1ContainerfillStatesContainerfillSmButton = _day1ContainerfillStatesContainer.FindById<ButtonNode>("fillSmButton");
      _day0ContainerfillStatesContainerfillSmButton = _day0ContainerfillStatesContainer.FindById<ButtonNode>("fillSmButton");
      _day4ContainerfillStatesContainerfillSmButtonfillBetTxt = _day4ContainerfillStatesContainerfillSmButton.FindById<BitmapTextNode>("fillBetTxt");
      _day3ContainerfillStatesContainerfillSmButtonfillBetTxt = _day3ContainerfillStatesContainerfillSmButton.FindById<BitmapTextNode>("fillBetTxt");
      _day2ContainerfillStatesContainerfillSmButtonfillBetTxt = _day2ContainerfillStatesContainerfillSmButton.FindById<BitmapTextNode>("fillBetTxt");
      _day1ContainerfillStatesContainerfillSmButtonfillBetTxt = _day1ContainerfillStatesContainerfillSmButton.FindById<BitmapTextNode>("fillBetTxt");
      _day0ContainerfillStatesContainerfillSmButtonfillBetTxt = _day0ContainerfillStatesContainerfillSmButton.FindById<BitmapTextNode>("fillBetTxt");
      _day4ContainerfillStatesContainerfillSmButtonfillBetTxtCoins = _day4ContainerfillStatesContainerfillSmButton.FindById<BitmapTextNode>("fillBetTxtCoins");
      _day3ContainerfillStatesContainerfillSmButtonfillBetTxtCoins = _day3ContainerfillStatesContainerfillSmButton.FindById<BitmapTextNode>("fillBetTxtCoins");
      _day2ContainerfillStatesContainerfillSmButtonfillBetTxtCoins = _day2ContainerfillStatesContainerfillSmButton.FindById<BitmapTextNode>("fillBetTxtCoins");
      _day1ContainerfillStatesContainerfillSmButtonfillBetTxtCoins = _day1ContainerfillStatesContainerfillSmButton.FindById<BitmapTextNode>("fillBetTxtCoins");
      _day0ContainerfillStatesContainerfillSmButtonfillBetTxtCoins = _day0ContainerfillStatesContainerfillSmButton.FindById<BitmapTextNode>("fillBetTxtCoins");
      // Called only after every field above has been assigned.
      base.InitializeComponents();
    }
    }
}
