/*
 * Animates a bulb flying from the hunter reel to a scene target when hunters are revived. On the
 * first call the bulb control is created, attached under the holder node and hidden; later calls
 * reuse it. Each call finds the bulb's line from the hunter win reel, swaps the reel icon there
 * for the empty icon and places the bulb on that spot. It then plays the bulb animation while
 * moving it to the target, and hides it afterwards. Scene nodes and the hunter engine are looked
 * up lazily, on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Shared;
using TelmeRia.Slot.Scene;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot272.Battle.BulbAnimator.Ui;
using TelmeRia.Slot.Slot.Slot272.Config.Battle;
using Monosyne.Entities;
using Monosyne.Scene.V3;
using ReelsEngine.Components;
using ReelsEngine.V2ToV3Migration;
using Monosyne;
using Monosyne.Actions.Interval;
using Slots.Common.Utils.AnimatePropertyActions;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot272.Battle.BulbAnimator
{
  internal class Slot272BulbAnimator
  {
    private readonly ISlot272BattleConfig _battleConfig;
    private readonly SlotUiControlFactory _uiControlFactory;
    private readonly ISlotSceneProvider _slotSceneProvider;
    private readonly IMultiReelEngine _multiReelEngine;
    private readonly IFramePulse _framePulse;

    /// <summary>
    /// Resolved through First(), so an empty HunterEngineIndexes throws on first use.
    /// </summary>
    private readonly Lazy<ReelEngine> _hunterEngine;
    private readonly Lazy<AbstractNode> _bulbHolder;
    private readonly Lazy<AbstractNode> _bulbTarget;

    private Slot272BulbUiControl _bulb;

    public Slot272BulbAnimator(ISlot272BattleConfig battleConfig, SlotUiControlFactory uiControlFactory, 
      ISlotSceneProvider slotSceneProvider, IMultiReelEngine multiReelEngine, IFramePulse framePulse)
    {
      _battleConfig = battleConfig;
      _uiControlFactory = uiControlFactory;
      _slotSceneProvider = slotSceneProvider;
      _multiReelEngine = multiReelEngine;
      _framePulse = framePulse;
      _bulbHolder = new Lazy<AbstractNode>(() => _slotSceneProvider.SlotScene.FindById<AbstractNode>("bottle_fly_holder"));
      _bulbTarget = new Lazy<AbstractNode>(() => _slotSceneProvider.SlotScene.FindById<AbstractNode>("bottle_fly_target"));
      _hunterEngine = new Lazy<ReelEngine>(() => _multiReelEngine.ReelEngines[_battleConfig.HunterEngineIndexes.First()]);
    }

    public async Task BulbFlyAsync(IList<int> winReel, CancellationToken token)
    {
      if (_bulb == null)
      {
        _bulb = await CreateBulbAndAddToHolderAsync(token);
        await _bulb.HideAsync(token);
      }

      int lineIndex = GetBulbLineIndex(winReel);
      // A win reel without the bulb id gives -1, and the call ends with nothing shown.
      if (lineIndex < 0) return;

      ReplaceBulbToEmptyIcon(lineIndex);
      SetBulbPosition(_bulb, lineIndex);

      // The move uses AnimLength as its duration, so both run for the length of the bulb animation
      // before the hide.
      await Task.WhenAll(_bulb.AnimAsync(token), MoveBulbAsync(token));
      await _bulb.HideAsync(token);
    }

    private Task MoveBulbAsync(CancellationToken token)
    {
      Vector2D targetPosition = _bulbTarget.Value.TransformModel.WorldTransform.Position;
      // The target's world position is converted into the holder's local space because the bulb is
      // a child of the holder.
      Vector2D localPosition = _bulbHolder.Value.CalculateWorldToLocal(targetPosition);

      var action = new MoveToPositionActionV3(_bulb, localPosition, _bulb.AnimLength)
        .WithInterpolateFunction(Vector2D.LinearInterpolationDelegate);

      return _framePulse.StartActionAsync(action, token);
    }

    private async Task<Slot272BulbUiControl> CreateBulbAndAddToHolderAsync(CancellationToken token)
    {
      var uiControl = await _uiControlFactory.CreateAndInitializeAsync<Slot272BulbUiControl>(token);
      uiControl.ThrowCanceledIfNull();

      _bulbHolder.Value.AddChild(uiControl);
      return uiControl;
    }

    private int GetBulbLineIndex(IList<int> winReel)
    {
      int startPosition = GetWinReelStartPosition(_battleConfig.HunterEngineLineCount, winReel);
      int bulbPosition = winReel.IndexOf(_battleConfig.BulbFromServerId);
      return bulbPosition >= 0 ? startPosition + bulbPosition : bulbPosition;
    }

    private void SetBulbPosition(AbstractNode node, int lineIndex)
    {
      Vector2D position = _hunterEngine.Value.GetIconPositionOnReels(new Point(0, lineIndex));
      node.TransformModel.Position = position;
    }

    private void ReplaceBulbToEmptyIcon(int lineIndex)
    {
      var drawableIndex = _hunterEngine.Value.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
      // Changes the drawable of the force-stopped entity on the first reel. If there is no entity,
      // nothing changes.
      _hunterEngine.Value.GetForceStopedEntity(0, lineIndex)?.Set(drawableIndex, _battleConfig.EmptyIconId);
    }

    private int GetWinReelStartPosition(int reelSize, IList<int> winIcons)
    {
      // Integer division rounds down, so 4 lines with 3 icons give 0.
      return (reelSize - winIcons.Count) / 2;
    }
  }
}
