/*
 * Plays an "anticipation" animation and a landing sound on chosen icon ids as each reel stops, and
 * reports how long later reels and the slot should wait for those animations. ProcessResponse
 * resets state, lets subclasses decide whether landing applies and which reels qualify, then
 * records matching positions and a delay per reel. Initialize must run first so that animation
 * lengths and sounds exist. The reel engine's stop event drives OnReelStopped, which animates the
 * recorded icons on that reel, sounds one of them and empties that reel's list. SetStopPressed and
 * ResetStopPressed mark a player stop, which can skip the animations entirely and limits the sound
 * to a single reel.
 */
using System;
using Slots.Common.Utils;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Components;
using Monosyne.Entities;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Components.LandingAnimator
{
  public class BaseLandingAnimator : ILandingAnimator
  {
    protected readonly ReelEngine _reelEngine;
    protected readonly int _engineIndex;
    protected readonly int _gameSubTypeId;
    protected readonly Func<List<List<int>>> GetViewReels;
    protected readonly int[] _iconsIds;
    protected readonly int[] _landingAnimationLengths;
    protected readonly ISoundPlayerWrapper[] _landingSounds;
    /// <summary>
    /// Indexed by reel + 1: entry r holds the longest landing animation on reel r - 1, which is the
    /// wait before reel r stops, so entry 0 is never raised above 0.
    /// </summary>
    protected readonly int[] _reelStopDelays;
    protected readonly bool _playLandingAfterStopPressed;
    /// <summary>
    /// Positions of tracked icons per reel from the last response; each list is emptied once its
    /// reel stops, so a non-empty list means that reel has not landed yet.
    /// </summary>
    protected readonly List<IconIndex>[] _landedIcons;
    protected bool _isStoppedByUser;
    /// <summary>
    /// Set when the last reel stops, or at a player stop while icons are still pending;
    /// GetSlotStopDelay reports 0 while it is false.
    /// </summary>
    protected bool _isLandingInProgress;

    public event Action<int, int, int, int> OnLandingStarted;
    public event Action<int, int, int, int> OnLandingEnded;

    public BaseLandingAnimator(
        ReelEngine reelEngine,
        int engineIndex, int gameSubTypeId, Func<List<List<int>>> viewReelsGetter, bool playLandingAfterStopPressed,
        params int[] iconsIds)
    {
      _reelEngine = reelEngine;
      _engineIndex = engineIndex;
      _gameSubTypeId = gameSubTypeId;
      GetViewReels = viewReelsGetter;
      _iconsIds = iconsIds;
      _landingAnimationLengths = new int[iconsIds.Length];
      _landingSounds = new ISoundPlayerWrapper[iconsIds.Length];
      _reelStopDelays = new int[reelEngine.ReelConfig.ReelCount + 1];
      _landedIcons = Enumerable.Range(0, reelEngine.ReelConfig.ReelCount).Select(x => new List<IconIndex>()).ToArray();
      _playLandingAfterStopPressed = playLandingAfterStopPressed;

      SubscribeToReelStopped();
    }

    public virtual void Initialize(GameComponent soundsScene, IIconModel iconModel)
    {
      for (int i = 0; i < _iconsIds.Length; i++)
      {
        var icon = iconModel.Icon(_iconsIds[i]);

        // The template gets the icon id filled in, so icon 7 with the default template looks up
        // "icon_landing_7_sound" in the sounds scene.
        var soundId = string.Format(GetLandingSoundTemplate(), _iconsIds[i]);

        // Entries line up with _iconsIds by index; the anticipation action's length is padded by
        // 100 ms.
        _landingAnimationLengths[i] = (int)icon.GetActions()["anticipation"].DurationInMilliseconds + 100;
        _landingSounds[i] = Shared.Utils.GetSoundWrapper(soundsScene.FindById<GameComponent>(soundId));
      }
    }

    public void Unsubscribe() => UnsubscribeFromReelStopped();

    private void SubscribeToReelStopped() => _reelEngine.ReelStoped += OnReelStopped;

    private void UnsubscribeFromReelStopped() => _reelEngine.ReelStoped -= OnReelStopped;

    public void SetStopPressed()
    {
      _isStoppedByUser = true;
      // Landing counts as in progress only if some reel still holds icons it has not yet animated.
      _isLandingInProgress = _landedIcons.Any(x => x.Count > 0);
    }

    public void ResetStopPressed()
    {
      _isStoppedByUser = false;
      _isLandingInProgress = false;
    }

    protected virtual string GetLandingSoundTemplate() => "icon_landing_{0}_sound";

    protected virtual void CalculateLandingConditions(List<List<int>> viewReels)
    {
    }

    protected virtual bool IsLandingActive(SpinResponse current, SpinResponse previous, int engineIndex) => true;

    protected virtual bool IsLandingAllowedForReel(int reelIndex) => true;

    public virtual void ProcessResponse(SpinResponse current, SpinResponse previous)
    {
      // Both stores are cleared before the activity check, so an inactive response leaves no icons
      // or delays from the previous spin.
      _landedIcons.ForEach(x => x.Clear());
      for (int i = 0; i < _reelStopDelays.Length; i++)
        _reelStopDelays[i] = 0;

      if (!IsLandingActive(current, previous, _engineIndex))
        return;

      var viewReels = GetViewReels();
      // Subclasses work out reel permissions here, before AddLandingIcons asks
      // IsLandingAllowedForReel.
      CalculateLandingConditions(viewReels);
      AddLandingIcons(viewReels);
    }

    protected virtual void AddLandingIcons(List<List<int>> viewReels)
    {
      for (int i = 0; i < viewReels.Count; i++)
      {
        var reelLandedIcons = _landedIcons[i];
        for (int j = 0; j < viewReels[i].Count; j++)
        {
          // The position in _iconsIds also indexes _landingAnimationLengths; ids that are not
          // tracked give -1 and are skipped.
          var iconIndex = Array.IndexOf(_iconsIds, viewReels[i][j]);
          if (iconIndex >= 0)
          {
            reelLandedIcons.Add(new IconIndex(i, j, viewReels[i][j]));
            // Keeps the longest animation on the reel: with lengths {600, 900} and both icons on
            // reel 0, entry 1 ends at 900.
            if (_reelStopDelays[i + 1] < _landingAnimationLengths[iconIndex])
              _reelStopDelays[i + 1] = _landingAnimationLengths[iconIndex];
          }
        }

        // A disallowed reel keeps its recorded icons but adds no delay; OnReelStopped checks the
        // same permission again before animating.
        if (!IsLandingAllowedForReel(i))
          _reelStopDelays[i + 1] = 0;
      }
    }

    public static void ProcessResponse<TResponse>(IResponseState<TResponse> stopState, IList<ILandingAnimator> landingAnimators)
        where TResponse : SpinResponse =>
        landingAnimators.ForEach(x => x.ProcessResponse(stopState.CurrentResponse, stopState.PreviousResponse));

    public static void ProcessResponse<TResponse>(TResponse current, TResponse previous, IList<ILandingAnimator> landingAnimators)
        where TResponse : SpinResponse =>
        landingAnimators.ForEach(x => x.ProcessResponse(current, previous));

    public virtual int GetDelayForReel(int engineIndex, int reelIndex)
    {
      // Indexes past the table give no delay instead of throwing.
      if (reelIndex >= _reelStopDelays.Length)
        return 0;

      return _reelStopDelays[reelIndex];
    }

    protected virtual void OnReelStopped(int reelIndex)
    {
      // A player stop skips the animations entirely unless landing is meant to play after a stop.
      if(!_playLandingAfterStopPressed)
        if (_isStoppedByUser)
          return;

      if (_landedIcons[reelIndex] == null || _landedIcons[reelIndex].Count == 0)
        return;

      if (!IsLandingAllowedForReel(reelIndex))
        return;

      var landedIconsOnReel = _landedIcons[reelIndex];
      for (int i = 0; i < landedIconsOnReel.Count; i++)
      {
        var entity = _reelEngine.GetForceStopedEntity(landedIconsOnReel[i].Reel, landedIconsOnReel[i].Line);
        if (entity != null)
        {
          StartLandingAnimation(entity, landedIconsOnReel, i);
        }
      }

      var playSound = landedIconsOnReel.Count > 0;
      if (_isStoppedByUser)
      {
        // The count includes this reel, so after a player stop only the last reel still holding
        // icons plays a sound, because earlier reels clear their lists as they stop.
        var hasOtherStoppedReel = _landedIcons.Count(x => x.Count > 0) > 1;
        if (hasOtherStoppedReel)
          playSound = false;
      }

      if(playSound)
      {
        var landedIconId = GetIconIdForPlayLandingSound(landedIconsOnReel);
        PlayLandingSound(landedIconId);
      }

      var reelCount = _reelEngine.ReelConfig.ReelCount;
      if (reelIndex == reelCount - 1)
        _isLandingInProgress = true;

      // Clearing the list marks this reel as done, for SetStopPressed and for the sound check
      // above.
      _landedIcons[reelIndex].Clear();

      // After a player stop the delays are kept, so GetSlotStopDelay can still report them.
      if (!_isStoppedByUser)
        _reelStopDelays[reelIndex] = 0;
    }

    protected virtual void StartLandingAnimation(Entity entity, List<IconIndex> icons, int index)
    {
      var iconIndex = icons[index];
      // Started fires at once; Ended fires from the animation's completion callback, both with
      // engine index, reel, line and icon id.
      _reelEngine.StartAnimation(entity, "anticipation", () => OnLandingEnded?.Invoke(_engineIndex, iconIndex.Reel, iconIndex.Line, iconIndex.DrawableIndex));
      OnLandingStarted?.Invoke(_engineIndex, iconIndex.Reel, iconIndex.Line, iconIndex.DrawableIndex);
    }

    /// <summary>
    /// Uses the first recorded icon's id; -1 for an empty list is not in _iconsIds, so no sound
    /// plays.
    /// </summary>
    protected virtual int GetIconIdForPlayLandingSound(List<IconIndex> icons) => icons.Count == 0 ? -1 : icons[0].DrawableIndex;

    protected void PlayLandingSound(int iconId)
    {
      var iconIndex = Array.IndexOf(_iconsIds, iconId);
      if(iconIndex >= 0 && _landingSounds[iconIndex] != null)
      {
        // Stopping first restarts the sound if it is still playing from an earlier reel.
        _landingSounds[iconIndex].Stop();
        _landingSounds[iconIndex].Play();
      }
    }

    public void StopAllLandingAnimations()
    {
      if (_reelEngine.Active)
        _reelEngine.StopAllAnimations();

      for (int i = 0; i < _reelStopDelays.Length; i++)
        _reelStopDelays[i] = 0;

      _landingSounds.ForEach(x => x?.Stop());
    }

    public int GetSlotStopDelay()
    {
      // && binds tighter than ||, so this gives 0 when the player stopped and landing is not kept
      // after a stop, or when no landing is underway; otherwise it gives the longest delay over
      // all reels.
      if (_isStoppedByUser && !_playLandingAfterStopPressed || !_isLandingInProgress)
        return 0;

      return _reelStopDelays.Max();
    }
  }
}
