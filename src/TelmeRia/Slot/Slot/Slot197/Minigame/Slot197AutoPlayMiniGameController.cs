/*
 * Runs the auto-played prize minigame. Initialize finds the scene nodes and builds the prize
 * catalogue, SetGameData builds a board around a given win item, and PlayGameAsync then animates
 * that board to the end. GetGameItems binds each prize to an item node through a shuffled
 * position. PlayGameAsync hides every item except the two marked last, reveals those two, drops
 * the decoy and plays the win. Every wait uses the token source passed to SetGameData, so
 * Initialize and SetGameData must run before PlayGameAsync.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot197.Minigame
{
    internal class Slot197AutoPlayMiniGameController
    {
        private readonly GameComponent _scene;
        private readonly IAutoPlayGameConfig _config;
        private readonly IAutoPlayMiniGameNameConvention _names;


        private IReadOnlyList<Slot197PrizeItem> _variants = new List<Slot197PrizeItem>();
        private IList<Slot197PrizeItem> _gameItems = new List<Slot197PrizeItem>();
        private CancellationTokenSource _cts;
        private Slot197PrizeItem _winItem; 

        private AbstractNode _game;
        private ControlNode _field;
        private ControlNode _title;
        

        public Slot197AutoPlayMiniGameController(GameComponent scene, IAutoPlayMiniGameNameConvention names, IAutoPlayGameConfig config)
        {
            _scene  = scene;
            _names  = names;
            _config = config;
        }

        public event System.Action PrizeShowed;

        public void Initialize()
        {
            _game  = _scene.FindById<AbstractNode>(_names.GameObjectId);
            _title = _game.FindById<ControlNode>(_names.TitleObjectId);
            _field = _game.FindById<ControlNode>(_names.FieldObjectId);

            

            // Order matters here because GetGameItems takes the first FixedItemCount entries as
            // fixed prizes. The six jackpot and free-spin entries come first and the six coin
            // entries follow, so with the default FixedItemCount of 6 every jackpot and free-spin
            // prize is on the field.
            _variants = new List<Slot197PrizeItem>
            {
                new Slot197PrizeItem(_names.MinorStateId, 25),
                new Slot197PrizeItem(_names.MajorStateId, 50),
                new Slot197PrizeItem(_names.GrandStateId, 250),

                new Slot197PrizeItem(_names.FreeSpinsStateId, 7),
                new Slot197PrizeItem(_names.FreeSpinsStateId, 10),
                new Slot197PrizeItem(_names.FreeSpinsStateId, 15),

                new Slot197PrizeItem(_names.CoinsStateId, 5),
                new Slot197PrizeItem(_names.CoinsStateId, 10),
                new Slot197PrizeItem(_names.CoinsStateId, 12),
                new Slot197PrizeItem(_names.CoinsStateId, 15),
                new Slot197PrizeItem(_names.CoinsStateId, 20),
                new Slot197PrizeItem(_names.CoinsStateId, 25),      
            };
        }

        public void SetGameData(Slot197PrizeItem winItem, long multiplier, CancellationTokenSource cts)
        {
            _winItem  = winItem;
            // The win item is flagged before the board is built, so the random decoy pick in
            // GetGameItems, which skips items with IsWin set, can never choose it.
            _winItem.IsLast = true;
            _winItem.IsWin = true;
            _gameItems = GetGameItems();
            // Coin values are scaled after the board is built. For example, a coin of 10 with
            // multiplier 3 shows 30. This also applies to the win item when it is a coin prize.
            _gameItems
                .Where(x => x.State == _names.CoinsStateId)
                .ForEach(x => x.UpdateValue(x.Value * multiplier));

            _cts      = cts;
        }

        private List<Slot197PrizeItem> GetGameItems()
        {
            var result = new List<Slot197PrizeItem>();

            // Queue order decides the split: the first FixedItemCount variants are dequeued as
            // fixed prizes, and the rest form the random pool. A FixedItemCount larger than the
            // number of variants makes Dequeue throw.
            var availableVariants = new Queue<Slot197PrizeItem>(_variants);

            for (var i = 0; i < _config.FixedItemCount; i++)
            {
                var variant = availableVariants.Dequeue();
                result.Add(new Slot197PrizeItem(variant.State, variant.Value));
            }

            // If the win prize already matches one of the fixed prizes, that copy becomes the win
            // item, so the board never holds two identical prizes.
            var duplicatedPrizeItem = result.FirstOrDefault(x => x.State == _winItem.State && x.Value == _winItem.Value);
            if (duplicatedPrizeItem != null)
            {
                duplicatedPrizeItem.IsWin = true;
                duplicatedPrizeItem.IsLast = true;
            }
            else
            {
                result.Add(_winItem);
            }
            
            // Fills the board up to ItemCount from the shuffled leftovers. With the defaults and a
            // coin win outside the fixed six, 6 fixed plus the win gives 7, and 2 random coins
            // bring it to 9. With a jackpot win the count is 6, and 3 coins are added.
            var toAdd = availableVariants.OrderBy(x => RandomUtils.Next()).ToList();
            foreach (var variant in toAdd)
            {
                if (result.Count < _config.ItemCount)
                    result.Add(new Slot197PrizeItem(variant.State, variant.Value));
            }

            // Marks one random non-win item as a decoy last item, so the win and this decoy are
            // the items left showing after hiding.
            result.Where(x => !x.IsWin).OrderBy(x => RandomUtils.Next()).Last().IsLast = true;

            // A shuffled permutation of 0..Count-1 gives each item a distinct field position, and
            // that position selects its node through ItemPattern.
            var indexes = Enumerable.Range(0, result.Count).OrderBy(x => RandomUtils.Next()).ToList();
            for (var i = 0; i < result.Count; i++)
            {
                result[i].Index = indexes[i];
            }

            foreach (var item in result)
            {
                var node = _field.FindById<ControlNode>(string.Format(_names.ItemPattern, item.Index));
                item.BindSceneObject(node, _names);
            }

            return result.OrderBy(x => x.Index).ToList();
        }

        public async Task PlayGameAsync()
        {
            SetAllPrizes();
            await ShowGameFieldAsync();
            await WaitAsync(_config.DelayBeforeStart);
            await HideNotWinItemsAsunc();
            await ShowLastPrizesAsync();
            

            await WaitAsync(_config.DelayBeforeWin);
            ShowWinAnimations();
            PrizeShowed?.Invoke();
            await WaitAsync(_config.DelayBeforeHide);
            Hide();
        }

        private void SetAllPrizes()
        {
            foreach (var item in _gameItems)
            {
                item.SetStatic();
            }
        }
        
        private Task ShowGameFieldAsync()
        {
            return _field.PostStateMachineEventAsync("show");
        }

        private async Task HideNotWinItemsAsunc()
        {
            var notWinIndexes = _gameItems.Where(x => !x.IsLast).Select(x => x.Index).OrderBy(x => RandomUtils.Next()).ToList();
            for (var i = 0; i < notWinIndexes.Count; i++)
            {
                var index = notWinIndexes[i];
                _gameItems.First(x => x.Index == index).Hide();

                var hideDelay = GetHideDelayForIndex(i, notWinIndexes.Count);
                await WaitAsync(hideDelay);
            }
        }

        private int GetHideDelayForIndex(int current, int max)
        {
            // Items that are not last are hidden in random order along a linear ramp from
            // MinHideDelay toward MaxHideDelay. With the defaults and 7 items, i=0 waits 300, i=3
            // waits 700*3/7+300 = 600, and i=6 waits 900. Because current stays below max,
            // MaxHideDelay itself is never reached, and an empty list never calls this.
            return (int) ((double)(_config.MaxHideDelay - _config.MinHideDelay)*current/max + _config.MinHideDelay);
        }

        private async Task ShowLastPrizesAsync()
        {
            var lastItems = _gameItems.Where(x => x.IsLast).ToList();
            foreach (var lastItem in lastItems)
            {
                lastItem.SetLast();
                await WaitAsync(_config.DelayBetweenLast);
            }
        }

        private void ShowWinAnimations()
        {
            // Hides the decoy so only the win item remains. First throws if no decoy or no win
            // item was marked.
            _gameItems.First(x => x.IsLast && !x.IsWin).Hide();

            var winItem = _gameItems.First(x => x.IsWin);
            ShowTitleAnimation(winItem.State);
            winItem.SetWin();
        }

        private void ShowTitleAnimation(string state)
        {
            if (IsJackpot(state))
            {
                _title.PostStateMachineEvent(_names.JackpotTitleStateId);
            }
        }

        private bool IsJackpot(string state)
        {
            return state == _names.MinorStateId
                || state == _names.MajorStateId
                || state == _names.GrandStateId;
        }
        
        public void Hide()
        {
            // Once the token is cancelled, the scene is left as it is and the items are not reset.
            if (_cts.IsCancellationRequested) return;

            _title.PostStateMachineEvent("default");
            _field.PostStateMachineEvent("default");

            _gameItems.ForEach(x => x.Reset());
        }

        public Task WaitAsync(int duration)
        {
            // Waits on the game's frame pulse with the shared token, so cancelling the source
            // passed to SetGameData applies to every wait of the game.
            return GameTimer.Wait(duration, _scene.Game.FramePulse, _cts.Token);
        }
    }
}
