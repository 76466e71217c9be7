/*
 * Connects a slot footer's buttons to event aggregator messages and drives the spin button and
 * other footer controls through the round's states. PostConstruction stores the footer, hooks the
 * paytable, line and bet buttons, installs the default free spins strategy and registers as a
 * listener. SetFooterOptions must follow, because it creates the spin button view that every To*
 * method uses. Those methods set _isSpin and _isSkip, which a press reads to send a skip,
 * SpinPressed or StopPressed; the auto, free and re spin flags decide which controls each state
 * enables.
 */
using Autofac;
using ZALVETIA.Common.UI;
using TelmeRia.Shared.Slot.Footer;
using TelmeRia.Shared.Slot.Footer.FreeSpin;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Events.FooterEvents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer.SpinButtons;
using TelmeRia.Slot.Footer.SpinButtons.MaxBetViews;
using TelmeRia.Slot.Footer.SpinButtons.Regular;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Components;
using Monosyne.Events;
using Monosyne.Input;
using Monosyne.Utils;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Helpers;
using Slots.Common.SlotUi;
using Slots.Common.SlotUi.Footer;
using Slots.Common.Utils.Machines;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using TelmeRia.Slot.Footer.SpinButtons.AutoSpin;
using Monosyne.Scene;
using Monosyne.Scene.V2;
using Monosyne.Scene.V2.Widgets;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Utils = TelmeRia.Shared.Utils;
using BetEvents = TelmeRia.Slot.Events.BetEvents;
using SkipEvents = TelmeRia.Slot.Events.SkipEvents;

namespace TelmeRia.Slot.Footer
{
    public class SpinStopFooter : IFooter,
        IPostConstructionWithParameter<ISlotFooter>,
        IListener<UpgradeButtonPressed>
    {
        /// <summary>
        /// These two events start with an empty handler and are invoked directly; OnSkipPressed and
        /// OnBigButtonsEnableChanged start null and are checked before each call.
        /// </summary>
        public event Action Disposing = delegate { };
        public event Action<bool> ControlsEnabled = _ => { };
        public event Action OnSkipPressed;
        public event Action<bool> OnBigButtonsEnableChanged;
        public ISlotFooter SlotFooter { get; protected set; }

        protected readonly IEventAggregator _eventAggregator;
        protected SpinButtonView _spinButton;
        protected MaxBetView _maxBetView;
        /// <summary>
        /// Current auto spin mode, set by SetAutoSpinMode; not to be confused with _isAutoSpins,
        /// which only picks the button view type.
        /// </summary>
        protected bool _isInAutoSpin;
        protected bool _isInFreeSpin;
        protected bool _isInReSpin;
        /// <summary>
        /// True only after ToIdleSpin; the other To* methods set it false. DoClick sends
        /// SpinPressed when it is true and StopPressed otherwise, and DoLongClick acts only when it
        /// is true.
        /// </summary>
        protected bool _isSpin;
        /// <summary>
        /// Set by ToSkip and cleared by OnSkipClicked or DisableSkip. While it is true, a spin
        /// button click, a max lines click or an UpgradeButtonPressed message is consumed as a
        /// skip.
        /// </summary>
        protected bool _isSkip;
        protected bool _isSpinButtonNarrow;
        private bool _isDisposed;
        private bool _isAutoSpins;
        private bool _isUpgradedButton;
        /// <summary>
        /// The last state sent to the pays-both-ways box, so that repeating the same value sends
        /// nothing.
        /// </summary>
        private bool _isPaysBothWaysEnabled;
        private FooterType _footerType;
        /// <summary>
        /// Kept so that a strategy installed later by SetFreeSpinsPanelStrategy starts from the
        /// current counter.
        /// </summary>
        private int _lastFreeSpinsValue;
        private IFreeSpinsPanelStrategy _freeSpinsPanelStrategy;
        private CancellationTokenSource _tooltipDisplayingCts;
        /// <summary>
        /// Hides the max bet tooltip once, then replaces itself with a no-op, so extra calls after
        /// the first do nothing.
        /// </summary>
        private Action _hideInfoAction = () => { };
        /// <summary>
        /// Buttons that EnableControls switches together: the paytable button, the line buttons
        /// when present, and both bet buttons. The max lines button is not included; _maxBetView
        /// handles it.
        /// </summary>
        protected readonly List<GameComponent> _controls = new List<GameComponent>();
        /// <summary>
        /// Milliseconds; HideWithDelay waits this long (4 seconds) before hiding the max bet
        /// tooltip.
        /// </summary>
        private const int TooltipShowDelay = 4000;

        public bool IsDisposed => this._isDisposed;

        public bool IsFreeSpins => this._isInFreeSpin;

        public bool IsReSpins => this._isInReSpin;

        public bool IsAutoSpins => this._isInAutoSpin;

        public bool IsSpinButtonNarrow => this._isSpinButtonNarrow;

        public virtual bool IsFreeSpinCounterEnabled => this._isInFreeSpin;

        public SpinStopFooter(
            bool autoSpinEnabled,
            IEventAggregator eventAggregator)
        {
            this._isAutoSpins = autoSpinEnabled;
            this._eventAggregator = eventAggregator;
        }

        /// <summary>
        /// SlotFooter is assigned first because the strategy installed below is given SlotFooter,
        /// and the listener is registered only after all buttons are hooked.
        /// </summary>
        public virtual void PostConstruction(ISlotFooter footer)
        {
            this.SlotFooter = footer;
            this.InitializeComponents(footer);
            this.InitializeLinesButtons(footer);
            this.InitializeBetButtons(footer);
            this.SetFreeSpinsPanelStrategy((IFreeSpinsPanelStrategy)new DefaultFreeSpinsPanelStrategy());
            this.Subscribe();
        }

        protected void InitializeComponents(ISlotFooter footer)
        {
            // A paytable press becomes a PaytablePressed message, and the button joins _controls
            // so it is disabled along with the others.
            footer.PaytableButton.Clicked += (Action)(() => this._eventAggregator.SendMessageAsync<PaytablePressed>());
            Utils.AddGameControlHandler(footer.PaytableButton, GameButton.Options);
            this._controls.Add((GameComponent)footer.PaytableButton);
        }

        protected virtual void InitializeLinesButtons(ISlotFooter footer)
        {
            SynchronizationContext synchronizationContext = footer.RootComponent.Game.Platform.GameThreadEnvironment.SynchronizationContext;

            // Both line buttons are optional: a null one is skipped and stays out of _controls.
            // For each button, the Max message is passed as the first handler and the single-step
            // message as the second.
            if (footer.LinesIncreaseButton != null)
            {
                footer.LinesIncreaseButton.AddBtnPressHandlers((Action)(() => this._eventAggregator.SendMessageAsync<LinesIncreaseMaxPressed>()), (Action)(() => this._eventAggregator.SendMessageAsync<LinesIncreasePressed>()));
                Utils.AddGameControlHandler(footer.LinesIncreaseButton, GameButton.IncereaseLines);
                this._controls.Add((GameComponent)footer.LinesIncreaseButton);
            }

            if (footer.LinesDecreaseButton == null)
                return;
            footer.LinesDecreaseButton.AddBtnPressHandlers((Action)(() => this._eventAggregator.SendMessageAsync<LinesDecreaseMaxPressed>()), (Action)(() => this._eventAggregator.SendMessageAsync<LinesDecreasePressed>()));
            Utils.AddGameControlHandler(footer.LinesDecreaseButton, GameButton.DecreaseLines);
            this._controls.Add((GameComponent)footer.LinesDecreaseButton);
        }

        protected void InitializeBetButtons(ISlotFooter footer)
        {
            // The max lines button is wrapped in MaxBetView, which routes its clicks to
            // OnMaxLinesClicked. The bet buttons below are used without a null check, so the
            // footer must provide both.
            this._maxBetView = new MaxBetView(footer.MaxLinesButton);
            this._maxBetView.Init(new Action(this.OnMaxLinesClicked), GameButton.MaxLines);
            SynchronizationContext synchronizationContext = footer.RootComponent.Game.Platform.GameThreadEnvironment.SynchronizationContext;
            footer.BetIncreaseButton.AddBtnPressHandlers(this.GetBetIncreaseMaxAction(footer.BetIncreaseButton), new Action(this.OnIncreaseClicked));
            Utils.AddGameControlHandler(footer.BetIncreaseButton, GameButton.IncreaseBet);
            this._controls.Add((GameComponent)footer.BetIncreaseButton);
            footer.BetDecreaseButton.AddBtnPressHandlers(this.GetBetDecreaseMaxAction(footer.BetDecreaseButton), new Action(this.OnDecreaseClicked));
            Utils.AddGameControlHandler(footer.BetDecreaseButton, GameButton.DecreaseBet);
            this._controls.Add((GameComponent)footer.BetDecreaseButton);
        }

        private void Subscribe()
        {
            this._eventAggregator.AddListener(this);
        }

        private void Unsubscribe()
        {
            this._eventAggregator.RemoveListener(this);
        }

        protected virtual void OnIncreaseClicked()
        {
            this._eventAggregator.SendMessageAsync<BetIncreasePressed>();
        }

        protected virtual void OnDecreaseClicked()
        {
            this._eventAggregator.SendMessageAsync<BetDecreasePressed>();
        }

        protected virtual void OnBetIncreaseMaxPressed()
        {
            this._eventAggregator.SendMessageAsync<BetIncreaseMaxPressed>();
        }

        protected virtual void OnBetDecreasedMaxPressed()
        {
            this._eventAggregator.SendMessageAsync<BetDecreaseMaxPressed>();
        }

        protected virtual void OnUpgradeButtonClicked(int state)
        {
            this._eventAggregator.SendMessageAsync(new BetEvents.MoveToNextBet(state));
        }

        /// <summary>
        /// The base action ignores the button; an override can return a different long-press action
        /// for each bet button.
        /// </summary>
        protected virtual Action GetBetIncreaseMaxAction(ButtonNode button)
        {
            return new Action(this.OnBetIncreaseMaxPressed);
        }

        protected virtual Action GetBetDecreaseMaxAction(ButtonNode button)
        {
            return new Action(this.OnBetDecreasedMaxPressed);
        }

        /// <summary>
        /// Only the Multiplier, BigButtons and WithoutLines footer types change the scene here; any
        /// other type only stores the type. The spin button view is created here, not in
        /// PostConstruction.
        /// </summary>
        public void SetFooterOptions(FooterType footerType, bool isSpinButtonNarrow)
        {
            this._footerType = footerType;
            this._isSpinButtonNarrow = isSpinButtonNarrow;
            switch (footerType)
            {
                case FooterType.Multiplier:
                    this.SlotFooter.SceneRoot_Multiplier();
                    break;
                case FooterType.BigButtons:
                    this.SlotFooter.SceneRoot_Bigbet();
                    break;
                case FooterType.WithoutLines:
                    this.LineButtonsHide();
                    break;
            }
            // With auto spins enabled, an AutoSpinButtonView gets the narrow flag. Otherwise a
            // regular view is created and the flag goes unused by the view.
            this._spinButton = this._isAutoSpins ? this.CreateAutoSpinButtonView(this.SlotFooter.RootComponent, isSpinButtonNarrow) : this.CreateSpinButtonView(this.SlotFooter.RootComponent);
            this._spinButton.Click += new Action(this.DoClick);
            this._spinButton.LongClick += new Action(this.DoLongClick);
        }

        /// <summary>
        /// This may be called again to replace the strategy. The new strategy gets the footer, the
        /// current counter enablement and the last counter value, with 0 as the total.
        /// </summary>
        public void SetFreeSpinsPanelStrategy(IFreeSpinsPanelStrategy freeSpinsPanelStrategy)
        {
            this._freeSpinsPanelStrategy = freeSpinsPanelStrategy;
            this._freeSpinsPanelStrategy.SetSlotFooter(this.SlotFooter);
            this._freeSpinsPanelStrategy.EnableFreeSpins(this.IsFreeSpinCounterEnabled);
            this._freeSpinsPanelStrategy.UpdateFreeSpinsCounter(this._lastFreeSpinsValue, 0L);
        }

        /// <summary>
        /// A pending skip takes priority, so this click skips instead of sending MaxLinesPressed.
        /// </summary>
        protected virtual void OnMaxLinesClicked()
        {
            if (this.OnSkipClicked())
                return;
            this._eventAggregator.SendMessageAsync(new MaxLinesPressed(this._isSpin));
        }

        /// <summary>
        /// After any skip check, the upgrade tooltip is reset and a shown pays-both-ways box is
        /// sent "hide". Then, for example, _isSpin true sends SpinPressed, and false (idle or busy
        /// stop) sends StopPressed.
        /// </summary>
        protected virtual void DoClick()
        {
            if (this.OnSkipClicked())
                return;
            this.SlotFooter.UpgradeBtnTooltip_Default();
            this.SetPaysBothWaysEnable(false, true);
            if (this._isSpin)
                this._eventAggregator.SendMessageAsync<SpinPressed>();
            else
                this._eventAggregator.SendMessageAsync<StopPressed>();
        }

        /// <summary>
        /// Returns true when a skip was consumed. _isSkip is cleared first, so a second press
        /// through any of the three entry points does not skip again. It then disables max bet and
        /// the upgrade button, moves the spin button to its disabled skip state, sends Triggered
        /// and raises OnSkipPressed.
        /// </summary>
        private bool OnSkipClicked()
        {
            if (!this._isSkip)
                return false;
            this._isSkip = false;
            this._maxBetView.Enable(false);
            this.SlotFooter.SetUpgradeButtonTouchable(false);
            this._spinButton.ToDisabledSkip();
            this._eventAggregator.SendMessageAsync<SkipEvents.Triggered>();
            Action onSkipPressed = this.OnSkipPressed;
            if (onSkipPressed != null)
                onSkipPressed();
            return true;
        }

        /// <summary>
        /// There is no skip check here. The tooltip reset and pays-both-ways hide always run, but
        /// LongSpinPressed is sent only in the idle spin state outside free and re spins, after
        /// cancelling the pending tooltip hide and hiding it now.
        /// </summary>
        protected void DoLongClick()
        {
            this.SetPaysBothWaysEnable(false, true);
            this.SlotFooter.UpgradeBtnTooltip_Default();
            if (!this._isSpin || this._isInFreeSpin || this._isInReSpin)
                return;
            this._tooltipDisplayingCts?.Cancel();
            this._hideInfoAction();
            this._eventAggregator.SendMessageAsync<LongSpinPressed>();
        }

        protected virtual SpinButtonView CreateSpinButtonView(ContainerNode sceneObject)
        {
            return new SpinButtonView(SpinButtonViewHelper.FindSpinButton(sceneObject));
        }

        protected virtual SpinButtonView CreateAutoSpinButtonView(
            ContainerNode sceneObject,
            bool isNarrow)
        {
            return new AutoSpinButtonView(SpinButtonViewHelper.FindSpinButton(sceneObject), this._eventAggregator, isNarrow);
        }

        private void LineButtonsHide()
        {
            this.SceneObjectHide(this.SlotFooter.LinesIncreaseButton);
            this.SceneObjectHide(this.SlotFooter.LinesDecreaseButton);
        }

        /// <summary>
        /// Null is skipped because the line buttons are optional; a hidden button is also made
        /// untouchable.
        /// </summary>
        private void SceneObjectHide(GameComponent sceneObject)
        {
            if (sceneObject == null)
                return;
            Utils.SetVisibility(sceneObject, false);
            sceneObject.SetIsTouchable(false);
        }

        /// <summary>
        /// Does nothing when the state is unchanged or during free or re spins; in that case the
        /// cached flag also stays the same. true sends "show", and false sends "hide" when
        /// isNeedHide is set or "default" otherwise. For example, SetFreeSpinMode(true) sets
        /// _isInFreeSpin first, so its call here returns at once.
        /// </summary>
        public void SetPaysBothWaysEnable(bool enable, bool isNeedHide = false)
        {
            if (this._isPaysBothWaysEnabled == enable || this._isInFreeSpin || this._isInReSpin)
                return;
            this._isPaysBothWaysEnabled = enable;
            var bothBox = SlotFooter.RootComponent.FindById<GameComponent>("pays_both_ways_box");
            // A missing box or state machine still updates the cached flag, but no event is sent.
            if (bothBox?.GetStateMachine() != null)
                bothBox.GetStateMachine().SendEvent((Event)new ParamEvent<string>(enable ? "show" : isNeedHide ? "hide" : "default"));
        }

        /// <summary>
        /// Only records the flag; it takes effect at the next To* call or pays-both-ways change.
        /// </summary>
        public void SetReSpinMode(bool enable)
        {
            this._isInReSpin = enable;
        }

        /// <summary>
        /// Does nothing here; being virtual, it can be overridden along with the next two hooks.
        /// </summary>
        public virtual void SetAdditionalFreeSpinsMode(bool enable)
        {
        }

        public virtual void SetTotalWin(long totalWin)
        {
        }

        public virtual void SetInitMultiplierCount(int count)
        {
        }

        public virtual void SetAutoSpinMode(bool enable)
        {
            this._isInAutoSpin = enable;
        }

        /// <summary>
        /// The flag is recorded before the SlotFooter check, so it holds even when the footer is
        /// absent.
        /// </summary>
        public virtual void SetFreeSpinMode(bool enable)
        {
            this._isInFreeSpin = enable;
            if (this.SlotFooter == null)
                return;
            this._freeSpinsPanelStrategy.EnableFreeSpins(enable);
            this.SetPaysBothWaysEnable(false);
        }

        public void SetScatterMode(bool enable)
        {
            if (this.SlotFooter == null)
                return;
            if (enable)
                this.SlotFooter.Indicator_Pickstuff();
            else
                this.SlotFooter.Indicator_Empty();
        }

        public void SetScatterInfo(string info)
        {
            this.SlotFooter.InfoText.TextRenderer.Text = info;
        }

        /// <summary>
        /// The counter is stored before it is forwarded, so a later strategy swap can replay it.
        /// </summary>
        public virtual void SetFreeSpinsCounter(
            int counter,
            long totalFreeSpins,
            int increasingFreeSpinMultiplier = 1)
        {
            this._lastFreeSpinsValue = counter;
            this._freeSpinsPanelStrategy.UpdateFreeSpinsCounter(counter, totalFreeSpins, increasingFreeSpinMultiplier);
        }

        /// <summary>
        /// Max bet stays enabled unless auto spin runs outside free and re spins. Auto spin alone
        /// gives false||false||false, so it is disabled; auto spin during free spins gives true.
        /// The upgrade button and _controls are enabled only when none of the three modes is
        /// active.
        /// </summary>
        public virtual void ToIdleSpin()
        {
            this._isSpin = true;
            this._spinButton.ToEnabledSpin();
            this._maxBetView.Enable(this._isInFreeSpin || !this._isInAutoSpin || this._isInReSpin);
            bool enable = !this._isInFreeSpin && !this._isInAutoSpin && !this._isInReSpin;
            this.SlotFooter.SetUpgradeButtonTouchable(enable);
            this.EnableControls(enable);
        }

        /// <summary>
        /// With BigButtons, the bet buttons get their own handling. In both branches
        /// ControlsEnabled is raised afterwards with the same value.
        /// </summary>
        protected void EnableControls(bool enable)
        {
            if (this._footerType == FooterType.BigButtons)
                this.EnableControlsWithBigButtons(enable);
            else
                this._controls.ForEach((Action<GameComponent>)(c => Utils.EnableControl(c, enable)));
            this.ControlsEnabled(enable);
        }

        protected void EnableControlsWithBigButtons(bool enable)
        {
            // The bet buttons are left out of the generic toggle, because below they are set
            // through Disabled and moved to their bigbet states.
            foreach (GameComponent c in this._controls.Except<GameComponent>((IEnumerable<GameComponent>)new ButtonNode[2]
            {
                this.SlotFooter.BetIncreaseButton,
                this.SlotFooter.BetDecreaseButton
            }))
                Utils.EnableControl(c, enable);
            this.SlotFooter.BetIncreaseButton.Disabled = !enable;
            this.SlotFooter.BetDecreaseButton.Disabled = !enable;
            if (enable)
            {
                this.SlotFooter.BetButton_Upbigbet();
                this.SlotFooter.BetDecreaseButton_Upbigbet();
            }
            else
            {
                this.SlotFooter.BetButton_Disbigbet();
                this.SlotFooter.BetDecreaseButton_Disbigbet();
            }
            Action<bool> bigButtonsEnableChanged = this.OnBigButtonsEnableChanged;
            if (bigButtonsEnableChanged == null)
                return;
            bigButtonsEnableChanged(enable);
        }

        /// <summary>
        /// This is the only state method that returns early without a footer; it then leaves
        /// _isSpin unchanged.
        /// </summary>
        public virtual void ToBusySpin()
        {
            if (this.SlotFooter == null)
                return;
            this._isSpin = false;
            this._spinButton.ToDisabledSpin();
            this._maxBetView.Enable(false);
            this.SlotFooter.SetUpgradeButtonTouchable(false);
            this.EnableControls(false);
        }

        public virtual void ToIdleStop()
        {
            this._isSpin = false;
            this._spinButton.ToEnabledStop();
            // Same max bet rule as ToIdleSpin; the upgrade button and _controls are always
            // disabled while stop is shown.
            this._maxBetView.Enable(this._isInFreeSpin || !this._isInAutoSpin || this._isInReSpin);
            this.SlotFooter.SetUpgradeButtonTouchable(false);
            this.EnableControls(false);
        }

        /// <summary>
        /// EnableControls is not called, so the other controls keep their state. Max bet and the
        /// upgrade button are enabled because both lead to OnSkipClicked: through OnMaxLinesClicked
        /// and through Handle.
        /// </summary>
        public virtual void ToSkip()
        {
            this._isSpin = false;
            this._isSkip = true;
            this._spinButton.ToEnabledSkip();
            this._maxBetView.Enable(true);
            this.SlotFooter.SetUpgradeButtonTouchable(true);
        }

        /// <summary>
        /// Only clears the flag; the spin button keeps its current visual state.
        /// </summary>
        public void DisableSkip()
        {
            this._isSkip = false;
        }

        public virtual void ToBusyStop()
        {
            this._isSpin = false;
            this._spinButton.ToDisabledStop();
            this._maxBetView.Enable(false);
            this.SlotFooter.SetUpgradeButtonTouchable(false);
            this.EnableControls(false);
        }

        public virtual void SetBet(long bet)
        {
            if (this.SlotFooter.BetText == null)
                return;
            // Missing text nodes are skipped, and the value is widened to double for
            // StringFormater.
            this.SlotFooter.BetText.TextRenderer.Text = StringFormater.StringSeparatedByCommaFromNumber((double)bet);
        }

        public virtual void SetTotalBet(long totalBet)
        {
            if (this.SlotFooter.TotalBetText == null)
                return;
            this.SlotFooter.TotalBetText.TextRenderer.Text = StringFormater.StringSeparatedByCommaFromNumber((double)totalBet);
        }

        public void SetLinesCount(long count)
        {
            if (this.SlotFooter.LinesText == null)
                return;
            this.SlotFooter.LinesText.TextRenderer.Text = count.ToString();
        }

        public virtual void SetWin(long win, long freeSpinsAmount = 0)
        {
            // The text scale is refit after the text changes.
            this.SlotFooter.WinText.TextRenderer.Text = StringFormater.StringSeparatedByCommaFromNumber((double)win);
            Utils.FixTextScale(this.SlotFooter.WinText);
        }

        public virtual void ResetWin()
        {
            this.SlotFooter.WinText.TextRenderer.Text = "0";
        }

        public virtual void SetBalance(long balance)
        {
            // The balance text is looked up by id on each call; if it is missing, nothing happens.
            BitmapTextNode bitmapTextNode = this.SlotFooter.RootComponent.FindById<BitmapTextNode>("balance_text");
            if (bitmapTextNode == null)
                return;
            bitmapTextNode.TextRenderer.Text = StringFormater.StringSeparatedByCommaFromNumber((double)balance);
            Utils.FixTextScale(bitmapTextNode);
        }

        public virtual void OnReelsAccelerate()
        {
            _tooltipDisplayingCts?.Cancel();
            _hideInfoAction();
        }

        /// <summary>
        /// Returns false when the footer has no max bet tooltip. Otherwise it copies the total bet
        /// text into the coins text when both exist, sends eventName to the tooltip, starts the
        /// delayed hide, and arms _hideInfoAction so an early hide can happen once.
        /// </summary>
        public bool ShowInfoMessage(string eventName = "show")
        {
            if (this.SlotFooter.MaxBetTooltip == null)
                return false;
            if (this.SlotFooter.CoinsText != null && this.SlotFooter.TotalBetText != null)
                this.SlotFooter.CoinsText.TextRenderer.Text = this.SlotFooter.TotalBetText.TextRenderer.Text;
            this.SlotFooter.MaxBetTooltip.StateMachine.SendEvent((Event)new ParamEvent<string>(eventName));
            this.HideWithDelay();
            this._hideInfoAction = (Action)(() =>
            {
                this.SlotFooter?.HideMaxBetTooltip();
                this._hideInfoAction = (Action)(() =>
                {
                });
            });
            return true;
        }

        /// <summary>
        /// Each call cancels the previous wait, so only the latest one can run to its full delay.
        /// The finally block hides the tooltip whether the wait completes or is cancelled, and
        /// skips the hide once SlotFooter is null.
        /// </summary>
        private async void HideWithDelay()
        {
            _tooltipDisplayingCts?.Cancel();
            _tooltipDisplayingCts = new CancellationTokenSource();
            try
            {
                await GameTimer.Wait(TimeSpan.FromMilliseconds(TooltipShowDelay), SlotFooter?.RootComponent.Game.FramePulse, _tooltipDisplayingCts.Token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                SlotFooter?.HideMaxBetTooltip();
            }
        }

        public virtual void MoveIndicator(Vector2D offset)
        {
            // The offset is added to the current position, so repeated calls accumulate.
            this.SlotFooter.BorderIndicator.TransformModel.Position += offset;
        }

        public void ShowChestButtonToolTip()
        {
            this.SlotFooter.UpgradeBtnTooltip_Show();
        }

        public void SetUpgradeButtonVisibility(bool isChestButtonEnable)
        {
            this.SlotFooter.SetUpgradeButtonVisibility(isChestButtonEnable);
        }

        public void SetUpgradeButtonFreeSpinMode(bool isFreeSpin)
        {
            if (isFreeSpin)
            {
                this.SlotFooter.UpgradeBtnTooltip_Default();
                this.SlotFooter.SetUpgradeButtonTouchable(false);
            }
            else
                this.SlotFooter.SetUpgradeButtonTouchable(true);
        }

        /// <summary>
        /// Deinitializes the footer root and removes the listener without disposing anything.
        /// </summary>
        public void Unload()
        {
            this.SlotFooter?.RootComponent.Deinitialize();
            this.Unsubscribe();
        }

        /// <summary>
        /// Disposing is raised while SlotFooter is still set, and the tooltip wait is cancelled
        /// before the footer is nulled. Nulling SlotFooter makes the later null-conditional calls
        /// skip it. The spin button's handlers are removed before it is disposed.
        /// </summary>
        public virtual void Dispose()
        {
            this._isDisposed = true;
            this.Disposing();
            this._tooltipDisplayingCts?.Cancel();
            if (this.SlotFooter != null)
            {
                this.SlotFooter.Dispose();
                this.SlotFooter = null;
            }
            if (this._spinButton != null)
            {
                this._spinButton.Click -= new Action(this.DoClick);
                this._spinButton.LongClick -= new Action(this.DoLongClick);
                this._spinButton.Dispose();
            }
            Utils.RemoveAllGameControlHandlers();
        }

        /// <summary>
        /// A pending skip consumes the upgrade message; otherwise the message's State is forwarded
        /// as a MoveToNextBet message.
        /// </summary>
        public void Handle(UpgradeButtonPressed message)
        {
            if (this.OnSkipClicked())
                return;
            this.OnUpgradeButtonClicked(message.State);
        }
    }
}
