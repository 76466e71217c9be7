/*
 * Animates jackpot fields that count upward toward a target on frame ticks. Each target is pool
 * plus total bet times multiplier; displays start at 98% of it and rise by 1 every 150 ms of game
 * time until they reach it. Multipliers must be set before any pool update, and SetStartValues
 * must run before counting, since each step reads the current-value array it creates. Dimming,
 * pausing or slot cancellation stops the ticking.
 */
using System.Collections.Generic;
using System.Threading;
using TelmeRia.Shared.Managers;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Components.InnerTickableJackpot
{
  internal class InnerTickableJackpotUpdaterComponent
  {
    /// <summary>
    /// E.g. a target of 15000 starts the display at 14700, leaving 300 one-unit steps of 150 ms,
    /// about 45 seconds.
    /// </summary>
    private const double CorrectionJackpotValuesCoefficient = 0.98;
    private const int JackpotValueCountingStep = 1;
    private const int CountingDelay = 150;

    private readonly Game _game;
    private readonly GameComponent _scene;
    
    private readonly GameFeatureManager _betManager;
    private readonly CancellationTokenSource _cancellationTokenSource;

    private List<GameComponent> _jackpotFields;

    private double[] _coinsPrizePools;
    private double[] _currentJackpotValues;
    private double[] _correctedJackpotValues;
    private double[] _maxJackpotValues;
    private double[] _multipliers;

    private double _timeToChange;
    
    private bool _isPauseCounting;

    private PanelState _panelState;

    public PanelState PanelState => _panelState;

    public InnerTickableJackpotUpdaterComponent(Game game, GameComponent panel, GameFeatureManager betManager,
      CancellationTokenSource cancellationTokenSource)
    {
      // Counting stays paused until SetStartValues or SetActive(true) releases it.
      PauseCounting(true);
      _game = game;
      _scene = panel;
      _betManager = betManager;
      _cancellationTokenSource = cancellationTokenSource;
    }

    public void Run()
    {
      _game.FramePulse.FramePulsate += Update;
    }

    public void Stop()
    {
      _game.FramePulse.FramePulsate -= Update;
    }

    public void Init(string[] jackpotNames)
    {
      _jackpotFields = new List<GameComponent>();
      foreach (var jackpotName in jackpotNames)
      {
        // The display loops skip null entries in this list.
        _jackpotFields.Add(_scene.BfSearch(jackpotName));
      }
    }

    public void SetActive(bool enable)
    {
      if (enable)
      {
        _panelState = PanelState.Show;
        // Showing the panel also resumes counting, even if a bonus had paused it.
        _scene.PostStateMachineEvent("default");
        PauseCounting(false);
        return;
      }

      _panelState = PanelState.Dimmed;
      _scene.PostStateMachineEvent("dimmed");
      PauseCounting(true);
    }

    public void SetMultipliers(double[] multipliers)
    {
      _multipliers = multipliers;
    }

    public void CorrectJackpotOnBetChanged()
    {
      var hasChanges = false;
      
      // Expects UpdateJackpot to have set pools and targets; a change in any target snaps every
      // display to 98% of its new target.
      for (var i = 0; i < _coinsPrizePools.Length; i++)
      {
        var maxValue = _coinsPrizePools[i] + _betManager.TotalFeatureValue * _multipliers[i];

        if (maxValue != _maxJackpotValues[i])
          hasChanges = true;
        
        _maxJackpotValues[i] = maxValue;
      }

      if (!hasChanges)
        return;

      CorrectJackpotValues();

      for (var i = 0; i < _currentJackpotValues.Length; i++)
      {
        _currentJackpotValues[i] = _correctedJackpotValues[i];
      }

      UpdateJackpotPanelValues(_currentJackpotValues);
    }

    public void UpdateJackpot(double[] coinsPrizePools)
    {
      _coinsPrizePools = coinsPrizePools;
      _maxJackpotValues = new double [coinsPrizePools.Length];
      
      for (var i = 0; i < coinsPrizePools.Length; i++)
      {
        // Targets change but current values do not, so displays keep counting from where they
        // were; the corrected values are only recomputed for later use.
        _maxJackpotValues[i] = _coinsPrizePools[i] + _betManager.TotalFeatureValue * _multipliers[i];
      }

      CorrectJackpotValues();
    }

    public void UpdateJackpotToMax(double[] coinsPrizePools)
    {
      _coinsPrizePools = coinsPrizePools;
      _maxJackpotValues = new double [coinsPrizePools.Length];
      
      for (var i = 0; i < coinsPrizePools.Length; i++)
      {
        _maxJackpotValues[i] = _coinsPrizePools[i] + _betManager.TotalFeatureValue * _multipliers[i];
        // Assumes SetStartValues created the current-value array with a matching length.
        _currentJackpotValues[i] = _maxJackpotValues[i];
      }
      // Dimming stops counting, so the full values shown here stay fixed until the panel is shown
      // again.
      SetActive(false);
      UpdateJackpotPanelValues(_currentJackpotValues);
    }

    private void CorrectJackpotValues()
    {
      _correctedJackpotValues = new double[_maxJackpotValues.Length];
      for (var i = 0; i < _maxJackpotValues.Length; i++)
      {
        _correctedJackpotValues[i] = _maxJackpotValues[i] * CorrectionJackpotValuesCoefficient;
      }
    }

    private void Update(float frameTime)
    {
      if (_panelState == PanelState.Dimmed || _isPauseCounting || _cancellationTokenSource.IsCancellationRequested)
      {
        return;
      }
      var currentTime = _game.GameTime.TotalTime.TotalMilliseconds;
      // Time is measured in game time, so at most one step runs per 150 ms, however many frames
      // arrive.
      if (currentTime > CountingDelay + _timeToChange)
      {
        _timeToChange = currentTime;
        CountingStep();
      }
    }

    private void CountingStep()
    {
      for (var i = 0; i < _jackpotFields.Count; i++)
      {
        if (_cancellationTokenSource.IsCancellationRequested)
          return;
      
        // The cast truncates fractional values before formatting.
        var jackpotValue = (long) CalculateJackpotStepValue(i);
        if (_jackpotFields[i] != null)
          _jackpotFields[i].GetFormattedTextLine().Text = jackpotValue.ToCommaSeparatedString();
      }
    }

    private double CalculateJackpotStepValue(int index)
    {
      _currentJackpotValues[index] += JackpotValueCountingStep;

      // Clamping makes the target a ceiling that a display never passes, e.g. 14999.5 + 1 becomes
      // 15000.
      if (_currentJackpotValues[index] >= _maxJackpotValues[index])
      {
        _currentJackpotValues[index] = _maxJackpotValues[index];
      }

      return _currentJackpotValues[index];
    }

    public void PauseCounting(bool pause)
    {
      _isPauseCounting = pause;
    }

    public void SetStartValues()
    {
      UpdateJackpotPanelValues(_correctedJackpotValues);
      _currentJackpotValues = new double[_correctedJackpotValues.Length];
      for (var i = 0; i < _correctedJackpotValues.Length; i++)
      {
        _currentJackpotValues[i] = _correctedJackpotValues[i];
      }

      PauseCounting(false);
    }

    private void UpdateJackpotPanelValues(double[] jackpots)
    {
      for (var i = 0; i < _jackpotFields.Count; i++)
      {
        if (_jackpotFields[i] != null)
          _jackpotFields[i].GetFormattedTextLine().Text = jackpots[i].ToCommaSeparatedString();
      }
    }

    public long GetJackpotValue(int index)
    {
      // Reports the target, not the displayed value, truncated to a whole number.
      return (long) _maxJackpotValues[index];
    }
  }
}
