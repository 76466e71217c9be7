/*
 * Coordinates the visuals of one battle bonus round and the dim state around it.
 * ProcessBattleAsync shows the monster with its scaled price, then spins the monster reels and the
 * hunter reels to the server's win reels. It plays the win or loss animations of both sides and
 * runs the bulb flight and revive when hunters are revived. Unless the bonus has ended, it shows
 * the next hunter. Dim and undim each run a counter step of the spin processor together with the
 * slot animation provider.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Slot.Slot.Slot272.Battle.BulbAnimator;
using TelmeRia.Slot.Slot.Slot272.Battle.Bonus;
using TelmeRia.Slot.Slot.Slot272.Battle.Indicator;
using TelmeRia.Slot.Slot.Slot272.Battle.Providers;
using TelmeRia.Slot.Slot.Slot272.Battle.Sound;
using TelmeRia.Slot.Slot.Slot272.Battle.SpinProcessor;
using TelmeRia.Slot.Slot.Slot272.Battle.StickyIcons;
using TelmeRia.Slot.Slot.Slot272.Footer;

namespace TelmeRia.Slot.Slot.Slot272.Battle.Controller
{
  internal class Slot272BattleController : ISlot272BattleController
  {
    private readonly Slot272HunterProvider _hunterProvider;
    private readonly Slot272MonsterProvider _monsterProvider;
    private readonly Slot272BattleSpinProcessor _spinProcessor;
    private readonly ISlot272StickyController _stickyController;
    private readonly Slot272FreeSpinsIndicatorController _freeSpinsIndicatorController;
    private readonly Slot272SlotAnimationProvider _slotAnimationProvider;
    private readonly ISlot272TotalWinAnimator _totalWinAnimator;
    private readonly Slot272BulbAnimator _bulbAnimator;
    private readonly Slot272BattleSoundProvider _soundProvider;
    private readonly IStartGameResponseProvider _startGameResponseProvider;
    private readonly IBetManagerProvider _betManagerProvider;

    public Slot272BattleController(Slot272HunterProvider hunterProvider, Slot272MonsterProvider monsterProvider,
      Slot272BattleSpinProcessor spinProcessor, ISlot272StickyController stickyController,
      Slot272FreeSpinsIndicatorController freeSpinsIndicatorController, Slot272SlotAnimationProvider slotAnimationProvider,
      ISlot272TotalWinAnimator totalWinAnimator, Slot272BulbAnimator bulbAnimator, Slot272BattleSoundProvider soundProvider,
      IStartGameResponseProvider startGameResponseProvider, IBetManagerProvider betManagerProvider)
    {
      _hunterProvider = hunterProvider;
      _monsterProvider = monsterProvider;
      _spinProcessor = spinProcessor;
      _stickyController = stickyController;
      _freeSpinsIndicatorController = freeSpinsIndicatorController;
      _slotAnimationProvider = slotAnimationProvider;
      _totalWinAnimator = totalWinAnimator;
      _bulbAnimator = bulbAnimator;
      _soundProvider = soundProvider;
      _startGameResponseProvider = startGameResponseProvider;
      _betManagerProvider = betManagerProvider;
    }

    public Task DimAsync(CancellationToken token)
    {
      return Task.WhenAll(_spinProcessor.UndimCountersAsync(token), _slotAnimationProvider.DimAsync(token));
    }

    public Task UndimAsync(CancellationToken token)
    {
      return Task.WhenAll(_spinProcessor.DimCountersAsync(token), _slotAnimationProvider.UndimAsync(token));
    }

    /// <summary>
    /// Also used inside ProcessBattleAsync to bring in the next hunter.
    /// </summary>
    public Task ShowHunterAsync(int hunterIndex, CancellationToken token)
    {
      return _hunterProvider.ShowAsync(hunterIndex, token);
    }

    public async Task ProcessBattleAsync(Slot272BonusBattleInfo battleInfo, CancellationToken token)
    {
      long betValue = _betManagerProvider.BetManager.TotalFeatureValue;
      // The monster's displayed value is its icon price times the total feature bet, computed as
      // long. For example, price 5 with bet 200 shows 1000.
      int iconPrice = _startGameResponseProvider.Response.GetIconPrice(battleInfo.MonsterIconId);

      _soundProvider.PlayMonsterAppearSound();
      await _monsterProvider.ShowAsync(battleInfo.MonsterIconId, iconPrice * betValue, token);

      // Spins are sequential: the monster reels finish before the hunter reels start.
      await _spinProcessor.MonsterSpinAsync(_monsterProvider.FakeReels, battleInfo.MonsterWinReel, token);
      await _spinProcessor.HunterSpinAsync(_hunterProvider.FakeReels, battleInfo.HunterWinReel, token);

      // On a hunter win, the total win and kill counter are updated from the round's running
      // values, and the monster id is passed to the sticky controller to show its price.
      if (battleInfo.IsHunterWin)
      {
        await _hunterProvider.WinAsync(token);
        await _monsterProvider.LoseAsync(token);
        _totalWinAnimator.UpdateTotalWin(battleInfo.CurrentWin);
        _freeSpinsIndicatorController.UpdateBattleCounter(battleInfo.KilledMonstersCount);
        await _stickyController.ShowIconPriceAsync(battleInfo.MonsterIconId, token);
      }
      else
      {
        // On a loss, both sides play their result animations and the ready sound is picked by
        // NextHunterId. The hunter provider then shows with the "hideAnim" animation name.
        await _hunterProvider.LoseAsync(token);
        await _monsterProvider.WinAsync(token);
        _soundProvider.PlayHunterAppearSound();
        _soundProvider.PlayHunterReadySound(battleInfo.NextHunterId);
        await _hunterProvider.ShowAsync(token, "hideAnim");
      }

      // Revive is checked independently of the win branch and uses the hunter win reel to place
      // the bulb.
      if (battleInfo.IsHunterRevived)
      {
        await _bulbAnimator.BulbFlyAsync(battleInfo.HunterWinReel, token);
        await _hunterProvider.ReviveHuntersAsync(token);
      }

      // After the last round no next hunter is shown.
      if (!battleInfo.IsBonusEnd)
      {
        await ShowHunterAsync(battleInfo.NextHunterId, token);
      }
    }

    /// <summary>
    /// Hides hunter and monster together.
    /// </summary>
    public Task HideBattleAsync(CancellationToken token)
    {
      return Task.WhenAll(_hunterProvider.HideAsync(token), _monsterProvider.HideAsync(token));
    }
  }
}
