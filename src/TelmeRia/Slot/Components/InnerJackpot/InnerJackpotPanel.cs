/*
 * Shows one text field per jackpot, each displaying its prize pool plus the total bet times that
 * jackpot's multiplier. Pool, multiplier and bet arrive separately. Each setter stores its part
 * and redraws: pool changes are animated, while bet or multiplier changes are written directly.
 */
using System.Collections.Generic;
using System.Threading;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Components.InnerJackpot
{
  public class InnerJackpotPanel
  {
    private GameComponent _scene;
    
    private const int JACKPOT_DIGIT_ANIMATION_DURATION = 500;

    private long _totalBet;

    private readonly CancellationTokenSource _cancellationTokenSource;

    protected readonly List<string> _jackpotNames;
    protected readonly GameComponent[] _jackpotObjects;
    
    private readonly long[] _currentPrizePools;
    private readonly long[] _jackpotAmounts;
    private readonly int[] _jackpotMultipliers;

    public int JackpotCount { get; }

    public InnerJackpotPanel(GameComponent scene, CancellationTokenSource cancellationTokenSource, int jackpotCount, List<string> jackpotNames)
    {
      JackpotCount = jackpotCount;

      // All per-jackpot arrays share JackpotCount as their length, and fields are indexed by
      // jackpot position.
      _jackpotObjects = new GameComponent[JackpotCount];
      _currentPrizePools = new long[JackpotCount];
      _jackpotAmounts = new long[JackpotCount];
      _jackpotMultipliers = new int[JackpotCount];
      _scene = scene;
      _cancellationTokenSource = cancellationTokenSource;
      _jackpotNames = jackpotNames;
    }

    public virtual void Initialize()
    {
      FillJackpotObjects();
    }
    
    protected virtual void FillJackpotObjects()
    {
      for (var i = 0; i < _jackpotNames.Count; i++)
      {
        _jackpotObjects[i] = _scene.BfSearch<GameComponent>(_jackpotNames[i]);
        // The text stays blank until the first values are set.
        _jackpotObjects[i].GetFormattedTextLine().Text = string.Empty;
      }
    }

    /// <summary>
    /// Redraws every field at once without animation, since every amount depends on the bet.
    /// </summary>
    public void SetTotalBet(long totalBet)
    {
      _totalBet = totalBet;

      SetJackpotAmount();
    }

    public void SetPrizePools(long[] prizePools)
    {
      // Once the slot's cancellation has been requested, pool updates are dropped.
      if (_cancellationTokenSource.IsCancellationRequested)
        return;
      
      for (var i = 0; i < prizePools.Length; i++)
      {
        // Only pools that changed are animated, over 500 ms, to the new amount.
        if (_currentPrizePools[i] != prizePools[i])
        {
          _currentPrizePools[i] = prizePools[i];

          _jackpotAmounts[i] = GetJackpotAmount(i);
          ActionHelpers.AnimateDigitValue(_jackpotObjects[i], _jackpotAmounts[i], JACKPOT_DIGIT_ANIMATION_DURATION);
        }
      }
    }

    /// <summary>
    /// Zeroing the pool leaves the shown amount at total bet times multiplier, e.g. a bet of 100
    /// with multiplier 10 shows 1000.
    /// </summary>
    public void ResetJackpot(int jackpotIndex)
    {
      _currentPrizePools[jackpotIndex] = 0;
      SetJackpotAmount();
    }
    
    public void SetMultipliers(int[] multipliers, long totalBet, long[] prizePools)
    {
      _totalBet = totalBet;
      
      for (var i = 0; i < JackpotCount; i++)
      {
        _currentPrizePools[i] = prizePools[i];
        _jackpotMultipliers[i] = multipliers[i];
      }
        

      SetJackpotAmount();
    }

    private void SetJackpotAmount()
    {
      for (var i = 0; i < JackpotCount; i++)
      {
        _jackpotAmounts[i] = GetJackpotAmount(i);
        _jackpotObjects[i].GetFormattedTextLine().Text = _jackpotAmounts[i].ToCommaSeparatedString();
      }
    }

    private long GetJackpotAmount(int i)
    {
      // E.g. pool 5000, total bet 200 and multiplier 20 give 5000 + 200 * 20 = 9000.
      return _currentPrizePools[i] + _totalBet * _jackpotMultipliers[i];
    }

    /// <summary>
    /// Returns the last computed amount, using the argument directly as the jackpot index.
    /// </summary>
    public double GetActualJackpot(int scatterMiniGameType)
    {
      return _jackpotAmounts[scatterMiniGameType];
    }
  }
}
