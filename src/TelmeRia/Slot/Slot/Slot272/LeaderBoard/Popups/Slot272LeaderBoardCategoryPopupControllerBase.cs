/*
 * Drives a modal leaderboard popup that shows one of three category processors at a time and
 * switches between them with previous and next buttons. The processors sit in a circular iterator
 * positioned at the requested start category. Subclasses choose which processor events trigger a
 * refresh, what data each category yields and how it is bound to the popup and its item controls.
 * Initialization creates the popup, wires the buttons and does a first fill. Each later refresh
 * runs one at a time and grows or shrinks a pool of item controls until exactly one is attached
 * per data row.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.SlotCommon.Slot272.LeaderBoard;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Processors.Ui;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Sound;
using Slots.Common.Screen;
using Slots.Common.StagesBase;
using Slots.Common.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LeaderBoardPopupControllerBase = Slots.Common.Controllers.ControllerWithResultBase;

namespace TelmeRia.Slot.Slot.Slot272.LeaderBoard.Popups
{
    internal abstract class Slot272LeaderBoardCategoryPopupControllerBase<TPopup, TItem, TData> : LeaderBoardPopupControllerBase
        where TPopup : UiControl, ISlot272LeaderBoardCategoryPopup
        where TItem : LayoutElementUiControl
    {
        /// <summary>
        /// Lets only one UpdateDataAsync run at a time, so refreshes from button clicks and
        /// processor events cannot interleave their changes to the item pool.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Token for refreshes started by buttons and data events; it is cancelled on dispose,
        /// whereas initialization uses the stage token.
        /// </summary>
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();
        /// <summary>
        /// Items currently attached to the popup; together with _freeItems this counts every item
        /// control created so far.
        /// </summary>
        private readonly Stack<TItem> _usedItems = new Stack<TItem>();
        /// <summary>
        /// Items that have been created but are detached, ready to be reused before any new ones
        /// are loaded.
        /// </summary>
        private readonly Stack<TItem> _freeItems = new Stack<TItem>();

        protected readonly IStageHolder _stageHolder;
        protected readonly SlotUiControlFactory _uiControlFactory;

        private readonly Slot272LeaderBoardSoundProvider _soundProvider;

        protected TPopup Popup { get; set; }
        protected CircularIterator<Slot272LeaderBoardUiProcessor> Processors { get; private set; }

        /// <summary>
        /// Popup stays null until OnInitializeAsync assigns it, so OnStart and every refresh check
        /// this first.
        /// </summary>
        private bool IsPopupLoaded => Popup != null;

        public Slot272LeaderBoardCategoryPopupControllerBase(
            IStageHolder stageHolder,
            SlotUiControlFactory uiControlFactory,
            Slot272LeaderBoardSoundProvider soundProvider,
            Slot272LeaderBoardMostFreeSpinsUiProcessor mostFreeSpinsUiProcessor,
            Slot272LeaderBoardTopFreeSpinsWinUiProcessor topFreeSpinsWinUiProcessor,
            Slot272LeaderBoardMostBattlesWonUiProcessor mostBattlesWonUiProcessor,
            Slot272LeaderBoardCategory startCategory)
        {
            _stageHolder = stageHolder;
            _uiControlFactory = uiControlFactory;
            _soundProvider = soundProvider;

            Processors = CreateCircularIterator(
                startCategory,
                mostFreeSpinsUiProcessor,
                topFreeSpinsWinUiProcessor,
                mostBattlesWonUiProcessor);

            // Runs from the base constructor before any derived constructor body, so overrides can
            // rely only on Processors and base fields.
            Subscribe();
        }

        protected abstract void Subscribe();
        protected abstract void Unsubscribe();
        protected abstract IList<TData> GetPopupData(Slot272LeaderBoardUiProcessor processor);
        protected abstract void SetPopupData(Slot272LeaderBoardUiProcessor processor, IList<TData> data);
        protected abstract void SetItemData(TItem item, TData data);
        protected abstract void SetPopupCategory();

        protected override async Task OnInitializeAsync()
        {
            try
            {
                var token = _stageHolder.CurrentStage.StageCancellationToken;

                Popup = await _uiControlFactory.CreateAndInitializeAsync<TPopup>(token);
                // A null popup is treated as cancellation and caught below, which skips the button
                // wiring and the first fill.
                TelmeRia.Shared.Utils.ThrowCanceledIfNull(Popup);

                Popup.PrevButtonClicked += OnPrevButtonClicked;
                Popup.NextButtonClicked += OnNextButtonClicked;
                // Sets the start category on the popup before the first data fill.
                SetPopupCategory();
                await UpdateDataAsync(token);
            }
            catch (OperationCanceledException) { }
        }

        protected override async void OnStart()
        {
            if (IsPopupLoaded)
            {
                var stage = _stageHolder.CurrentStage;
                try
                {
                    await stage.Screen.ShowModalPopupV3Async(Popup, stage.StageCancellationToken);
                }
                catch (OperationCanceledException) { }
            }

            // Completes even when the popup failed to load or its showing was cancelled, so the
            // caller is never left waiting.
            Complete(Monosyne.Unit.Nothing);
        }

        protected override void OnStop()
        {
            _soundProvider.PlayCategoryPopupCloseSound();
        }

        private int GetStartIndex(
            List<Slot272LeaderBoardUiProcessor> processors,
            Slot272LeaderBoardCategory startCategory)
        {
            // Returns -1 when no processor has startCategory.
            return processors.FindIndex(x => x.Category == startCategory);
        }

        protected async void OnDataUpdated(Slot272LeaderBoardUiProcessor processor)
        {
            // Updates for a category that is not on screen are ignored; the data is read fresh
            // once the user navigates to it.
            if (processor.Category == Processors.Current.Category)
            {
                await UpdateDataAsync(_cts.Token);
            }
        }

        protected async void OnPrevButtonClicked()
        {
            Processors.MovePrev();
            // Resets scrolling so the newly selected category starts at its first row.
            Popup.ScrollToStart();
            await UpdateDataAsync(_cts.Token);
        }

        protected async void OnNextButtonClicked()
        {
            Processors.MoveNext();
            Popup.ScrollToStart();
            await UpdateDataAsync(_cts.Token);
        }

        private CircularIterator<Slot272LeaderBoardUiProcessor> CreateCircularIterator(
            Slot272LeaderBoardCategory startCategory,
            params Slot272LeaderBoardUiProcessor[] processors)
        {
            // The argument order in the constructor fixes the iterator order: MostFreeSpins at 0,
            // TopFreeSpinsWin at 1, MostBattlesWon at 2. A start category of TopFreeSpinsWin, for
            // example, gives index 1.
            var startIndex = GetStartIndex(processors.ToList(), startCategory);
            return new CircularIterator<Slot272LeaderBoardUiProcessor>(processors, startIndex);
        }

        private Task UpdateDataAsync(CancellationToken token)
        {
            // The data is read when the call is made, before the semaphore is awaited, so a queued
            // refresh applies the snapshot taken at that moment.
            return UpdateDataAsync(Processors.Current, GetPopupData(Processors.Current), token);
        }

        private async Task UpdateDataAsync(
            Slot272LeaderBoardUiProcessor processor,
            IList<TData> data,
            CancellationToken token)
        {
            if (!IsPopupLoaded)
            {
                return;
            }

            await _semaphore.WaitAsync();
            SetPopupData(processor, data);
            // Example: 3 used and 2 free gives 5 created; if 8 rows are needed, 3 more items are
            // loaded below.
            var allCreatedItemsCount = _usedItems.Count + _freeItems.Count;
            var neededCount = data.Count;

            if (neededCount > allCreatedItemsCount)
            {
                try
                {
                    var linesCount = neededCount - allCreatedItemsCount;
                    // Each LoadItemAsync pushes its item onto _freeItems, and WhenAll waits for
                    // all of them.
                    var tasks = Enumerable.Range(0, linesCount).Select(x => LoadItemAsync(token));
                    await Task.WhenAll(tasks);
                }
                catch (OperationCanceledException) { return; }
            }

            if (neededCount > _usedItems.Count)
            {
                // Example: 8 needed with 3 used pops 5 free items and attaches them; the loading
                // step above guarantees that enough free items exist.
                var linesCount = neededCount - _usedItems.Count;

                for (var i = 0; i < linesCount; i++)
                {
                    var line = _freeItems.Pop();
                    _usedItems.Push(line);
                    Popup.AddItem(line);
                }
            }
            else
            {
                // Example: 6 used with 2 needed detaches 4 back to the free pool; when the counts
                // are equal, nothing moves.
                var linesCount = _usedItems.Count - neededCount;

                for (var i = 0; i < linesCount; i++)
                {
                    var line = _usedItems.Pop();
                    _freeItems.Push(line);
                    Popup.RemoveItem(line);
                }
            }

            // The popup now holds exactly data.Count items, and item i is bound to row i.
            var items = Popup.GetItems<TItem>();
            for (var i = 0; i < data.Count; i++)
            {
                SetItemData(items[i], data[i]);
            }

            // Recalculates the scroll area after the item count may have changed.
            Popup.UpdateScrollArea();
            _semaphore.Release();
        }
        private async Task LoadItemAsync(CancellationToken token)
        {
            var item = await _uiControlFactory.CreateAndInitializeAsync<TItem>(token);
            TelmeRia.Shared.Utils.ThrowCanceledIfNull(item);
            _freeItems.Push(item);
        }

        protected override void OnDispose()
        {
            // Cancels first so that refreshes still running stop before the pool and the popup are
            // torn down.
            _cts.Cancel();
            _cts.Dispose();

            // Disposes only the detached pooled items here.
            _freeItems.ForEach(x => x.Dispose());

            Unsubscribe();

            if (IsPopupLoaded)
            {
                Popup.PrevButtonClicked -= OnPrevButtonClicked;
                Popup.NextButtonClicked -= OnNextButtonClicked;

                Popup.Dispose();
            }
        }
    }
}
