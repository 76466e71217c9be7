/*
 * Builds lookup tables from a scene of icon components and a scene of sounds. For each number n
 * from 1 to the icon scene's child count minus one, the components found by name are wrapped,
 * given collected animation actions and stored under key n-1. Long icons are stored under key
 * (n-1)*100 plus a segment number instead. Icon and GetIconSound then resolve a zero-based icon
 * index against these tables and return null when nothing matches.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne.Scene.V2;
using Monosyne.Components;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;
using Monosyne.Scene.V3;

namespace ReelsEngine
{
  public class DefaultIconModel : IconModelBase, IIconModel
  {
    protected Dictionary<int, GameComponent> staticIcons = new Dictionary<int, GameComponent>();
    protected Dictionary<int, GameComponent> animIcons = new Dictionary<int, GameComponent>();
    protected Dictionary<int, GameComponent> longAnimIcons = new Dictionary<int, GameComponent>();

    protected Dictionary<int, GameComponent> longStaticIcons = new Dictionary<int, GameComponent>();

    protected Dictionary<int, ISoundPlayerWrapper> sounds = new Dictionary<int, ISoundPlayerWrapper>();

    protected List<IconDescr> _longIcons;
    /// <summary>
    /// longIcons is stored before Init runs because CreateIcons consults it for every index.
    /// </summary>
    public DefaultIconModel(GameComponent icons, GameComponent soundsScene, IIconNameConvention nameConvention, List<IconDescr> longIcons, params string[] animationNames){
      _longIcons = longIcons;
      Init(icons, soundsScene, nameConvention, animationNames);
    }

    void Init(GameComponent icons, GameComponent soundsScene, IIconNameConvention nameConvention, string[] animationNames){

      int childCount = icons.GetChildren().Count;
      // The loop is bounded by the child count only, so names are tried for 1 through childCount-1
      // whatever the children actually are.
      for(int i = 1; i < childCount; i++)
      {
        CreateIcons(i, icons, soundsScene, nameConvention, animationNames);
        CreateSounds(i, soundsScene, nameConvention);
      }

    }

    protected virtual void CreateIcons(int index, GameComponent icons, GameComponent soundsScene, IIconNameConvention nameConvention, string[] animationNames)
    {
      GameComponent staticIcon = icons.FindById<GameComponent>(nameConvention.GetName(index, false));
      GameComponent animIcon = icons.FindById<GameComponent>(nameConvention.GetName(index, true));
      GameComponent stickyAnimIcon = icons.FindById<GameComponent>("stickyAnim_"+index);

      if (stickyAnimIcon != null)
      {
        var animComponent = WrapIcon(stickyAnimIcon);

        foreach (var anim in animationNames)
        {
          CollectActions(animComponent, anim);
        }

        // The sticky animation uses key index * 100, so for icon 0 it shares key 0 with the plain
        // animation, which takes precedence.
        animIcons.Add((index - 1) * 100, animComponent);
      }

      if (staticIcon != null)
      {
        GameComponent wrappedIcon = WrapIcon(staticIcon);
        // A long icon's static image goes only to longStaticIcons under segment 1, so it is absent
        // from staticIcons; for example, number 4 (key 3) is stored as 301.
        if (_longIcons.Any(longIcon => longIcon.IconIndex == index - 1)) 
        {
          longStaticIcons.Add((index - 1) * 100 + 1, wrappedIcon);
        }
        else
        {
          staticIcons.Add(index - 1, wrappedIcon);
        }
      }

      if (animIcon != null)
      {
        var comp = WrapIcon(animIcon);

        foreach(var anim in animationNames){
          CollectActions(comp, anim);
        }

        animIcons[index - 1] = comp;
      }

      if (_longIcons.Any(longIcon => longIcon.IconIndex == index - 1)) {
        // The bound is the largest Length among all long icons, not this icon's own, and segments
        // 0 through that bound inclusive are probed; only names that exist in the scene are
        // stored.
        int maxLength = _longIcons.Max(longIcon => longIcon.Length);
        for (int k = 0; k <= maxLength; k++) {
          GameComponent longAnimIcon = icons.FindById<GameComponent>(nameConvention.GetName(index, true)+"_"+k);
          if (longAnimIcon != null) {
            // For example, the animated name for number 3 with suffix _2 is stored under 202.
            var longIndex = (index - 1) * 100 + k;
            var comp = WrapIcon(longAnimIcon);
            foreach(var anim in animationNames){
              CollectActions(comp, anim);
            }
            longAnimIcons.Add(longIndex, comp);
          }
        }
      }
    }

    protected virtual void CreateSounds(int index, GameComponent soundsScene, IIconNameConvention nameConvention)
    {
      GameComponent currentSound = soundsScene.FindById<GameComponent>(nameConvention.GetSoundName(index));
      if(currentSound != null)
      {
        // Only the first child of the sound component is converted; if the wrapper is null, the
        // icon gets no sound.
        var wrapper = currentSound.GetChildren()[0].ToSoundWrapper();
        if (wrapper != null) {
          sounds.Add(index - 1, wrapper);
        }
      }
    }

    virtual public int IconCount(int reelIndex)
    {
      // Counts only static icons that are not long, whatever reelIndex is.
      return staticIcons.Count;
    }

    virtual public GameComponent Icon(int iconIndex, bool animated, int reelIndex = 0)
    {
      GameComponent component = null;
      if (animated) 
      {
        // animIcons is tried with the plain index first, so a plain animation wins over long
        // segments.
        animIcons.TryGetValue(iconIndex, out component);
        if (_longIcons.Any(longIcon => longIcon.IconIndex == iconIndex))
        {
          // A long icon falls back to its segment 1; for example, icon 3 is looked up as 301 in
          // longAnimIcons.
          iconIndex = iconIndex * 100 + 1;
        }
        if (component == null)
        {
          longAnimIcons.TryGetValue(iconIndex, out component);
        }
      }
      else 
      {
        staticIcons.TryGetValue(iconIndex, out component);
        if (component == null)
        {
          if (_longIcons.Any(longIcon => longIcon.IconIndex == iconIndex))
          {
            iconIndex = iconIndex * 100 + 1;
          }
          longStaticIcons.TryGetValue(iconIndex, out component);
        }
      }
      return component;
    }

    #region IIconModel implementation

    virtual public ISoundPlayerWrapper GetIconSound(int iconIndex)
    {
      ISoundPlayerWrapper player = null;
      // Returns null when no sound was registered for iconIndex.
      sounds.TryGetValue(iconIndex, out player);
      return player;
    }

    #endregion

  }
}
