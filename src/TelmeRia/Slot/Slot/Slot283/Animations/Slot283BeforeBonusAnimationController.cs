/*
 * Builds the animation that runs before the slot 283 bonus, as a single sequence of interval
 * actions. The sequence hides the sticky diamond objects and plays the substitute icons' animation
 * together with a sound, then shows the diamonds again and removes the icons through the
 * substituter. It then hides the reel icons, flies each diamond to its placeholder, plays the slot
 * object's "anim" and finally shows the reel icons again. The diamond list passed to
 * GetStartFlyAnimation is kept so that the visibility steps and ResetObjects can reach it later.
 * The scene nodes are looked up lazily, on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot283.Bonus;
using TelmeRia.Slot.Slot.Slot283.IconRemover;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Utils.AnimatePropertyActions;
using Slots.Common.Utils.Machines;

namespace TelmeRia.Slot.Slot.Slot283.Animations
{
  public class Slot283BeforeBonusAnimationController
  {
    private readonly ISlotSceneProvider _slotSceneProvider;
    private readonly Slot283SubstituteConfig _substituteConfig;
    private readonly IResponseProvider<SpinResponse> _responseProvider;
    private readonly IMultiReelEngine _multiReelEngine;
    private readonly Slot283IconsSubstituter _iconsSubstituter;

    private readonly Lazy<AbstractNode> _diamondHoldersObject;
    private readonly Lazy<AbstractNode> _slotObject;
    private List<Slot283DiamondObjectUiControl> _stickyObjectList;

    public Slot283BeforeBonusAnimationController(
      ISlotSceneProvider slotSceneProvider,
      Slot283SubstituteConfig substituteConfig,
      IResponseProvider<SpinResponse> responseProvider,
      IMultiReelEngine multiReelEngine,
      Slot283IconsSubstituter iconsSubstituter)
    {
      _slotSceneProvider = slotSceneProvider;
      _substituteConfig = substituteConfig;
      _responseProvider = responseProvider;
      _multiReelEngine = multiReelEngine;
      _iconsSubstituter = iconsSubstituter;
      // Lazy delays the scene lookup until the first access, so the lookup happens inside an
      // action or a reset rather than in the constructor.
      _diamondHoldersObject = new Lazy<AbstractNode>((() => slotSceneProvider.SlotScene.FindById<AbstractNode>("FlyItemsEndHolders")));
      _slotObject = new Lazy<AbstractNode>((() => slotSceneProvider.SlotScene.FindById<AbstractNode>("slot_0")));
    }

    public AbstractIntervalAction GetStartFlyAnimation(List<Slot283DiamondObjectUiControl> stickyObjectList)
    {
      // This list is stored because the visibility toggles and ResetObjects read it later, after
      // this method returns.
      this._stickyObjectList = stickyObjectList;
      // The zero-length action keeps the parallel group non-empty even when the sticky list has no
      // items.
      List<AbstractIntervalAction> flyActionList = new List<AbstractIntervalAction>()
      {
        new EmptyIntervalAction(0.0f)
      };
      int placeHolderId;
      int index;
      for (placeHolderId = 0; placeHolderId < stickyObjectList.Count; ++placeHolderId)
      {
        Slot283DiamondObjectUiControl iconObject = stickyObjectList[placeHolderId];
        // The first placeholder index is always the total count minus one, so the count selects
        // the layout; with 3 diamonds the names are PlaceHolder_2_0, PlaceHolder_2_1 and
        // PlaceHolder_2_2.
        index = stickyObjectList.Count - 1;
        Vector2D localPosition = _diamondHoldersObject.Value.FindById<AbstractNode>(string.Format("PlaceHolder_{0}_{1}", index, placeHolderId)).TransformModel.WorldTransform.Position;
        // The placeholder's world position is converted into the diamond parent's local space, so
        // the move target is in the same space as the diamond's own position.
        Vector2D vector2D = iconObject.Parent.CalculateWorldToLocal(localPosition);
        // Each diamond's state change and its move both go into one parallel group, so all the
        // diamonds switch to "fly" and move at the same time.
        flyActionList.Add(new FuncIntervalAction((() => iconObject.SetState("fly"))));
        flyActionList.Add(GetMoveAction(iconObject, vector2D));
      }
      // The slot object's animation runs alongside posting the matching state machine event.
      ParallelInterval flyAnimation = new ParallelInterval(new AbstractIntervalAction[2]
      {
        _slotObject.Value.GetAnimation("anim"),
        new FuncIntervalAction((() => _slotObject.Value.PostStateMachineEvent("anim")))
      });
      FuncIntervalAction hideDefaultIcons = new FuncIntervalAction((() => SetVisibleIcons(false)));
      FuncIntervalAction showDefaultIcons = new FuncIntervalAction((() => SetVisibleIcons(true)));
      ParallelInterval flyList = new ParallelInterval(flyActionList);
      FuncIntervalAction off = new FuncIntervalAction((() => SetStickyIconsVisibility(false)));
      FuncIntervalAction on = new FuncIntervalAction((() => SetStickyIconsVisibility(true)));
      ParallelInterval iconAnimationAndSound = new ParallelInterval(new AbstractIntervalAction[2]
      {
        GetIconsAnimationList(),
        GetSoundAction()
      });
      FuncIntervalAction removeIcons = new FuncIntervalAction((() => _iconsSubstituter.RemoveIcons()));
      // The order here matters: the diamonds stay hidden while the reel icons animate, and the
      // icons are removed before the default icons are hidden and the flight begins. The default
      // icons only come back after the slot animation ends.
      return new SequenceInterval(new AbstractIntervalAction[8]
      {
        off,
        iconAnimationAndSound,
        on,
        removeIcons,
        hideDefaultIcons,
        flyList,
        flyAnimation,
        showDefaultIcons
      });
    }

    private InterpolateIntervalAction<Vector2D> GetMoveAction(AbstractNode source, Vector2D targetPosition)
    {
      return new MoveToPositionActionV3(source, targetPosition, 1000).WithInterpolateFunction(Vector2D.LinearInterpolationDelegate);
    }

    private void SetStickyIconsVisibility(bool isVisible)
    {
      _stickyObjectList?.ForEach(i => i.Visible = isVisible);
    }

    private void SetVisibleIcons(bool isVisible)
    {
      // The positions come from the current response at the moment the action runs, and only the
      // first reel engine's force-stopped entities are toggled.
      IList<IconIndex> list = _responseProvider.Current.FindIcons(_substituteConfig.SubstituteIcons);
      ReelEngine reelEngine = Enumerable.First<ReelEngine>(_multiReelEngine.ReelEngines);
      foreach (IconIndex iconIndex in (IEnumerable<IconIndex>) list)
      {
        Monosyne.Entities.Entity forceStopedEntity = reelEngine.GetForceStopedEntity(iconIndex.Reel, iconIndex.Line);
        reelEngine.SetVisible(forceStopedEntity, isVisible);
      }
    }

    private AbstractIntervalAction GetIconsAnimationList()
    {
      IList<IconIndex> icons = _responseProvider.Current.FindIcons(_substituteConfig.SubstituteIcons);
      return Enumerable.First<ReelEngine>(_multiReelEngine.ReelEngines).GetIconAnimation(icons, "anim");
    }

    private AbstractIntervalAction GetSoundAction()
    {
      // The sound node is resolved when the sequence is built, but it is played only when the
      // action runs.
      SoundPlayerNode sound = _slotSceneProvider.SoundScene.FindById<AbstractNode>(string.Format("icon_{0}_sound", 14)).GetSound();
      return new FuncIntervalAction((() => TelmeRia.Shared.Utils.PlaySound(sound)));
    }

    public void ResetObjects()
    {
      // This disposes the diamonds kept from the last GetStartFlyAnimation call. Reading Value
      // here forces the slot object lookup if it has not happened yet.
      _stickyObjectList?.ForEach(i => i.RemoveFromParentAndDispose());
      _slotObject?.Value.PostStateMachineEvent("default");
    }
  }
}
