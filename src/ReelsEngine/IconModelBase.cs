/*
 * Helpers for icon models. Each icon is moved under a new wrapper node that takes its place in the
 * parent. Its named animations are rebuilt as one parallel action plus a looping copy.
 */
using System;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;

namespace ReelsEngine
{
  public class IconModelBase
  {
    protected const string RepeatedName = "repeated";

    /// <summary>
    /// SceneObject is checked before AbstractNode; any other component type throws
    /// ArgumentException.
    /// </summary>
    protected GameComponent WrapIcon(GameComponent icon)
    {
      var so = icon as SceneObject;
      if (so != null)
      {
        return WrapIcon(so);
      }

      var node = icon as AbstractNode;
      if (node != null)
      {
        return WrapIcon(node);
      }

      throw new ArgumentException(String.Format("Can not cast.{0} in 'WrapIcon'", icon));
    }

    protected GameComponent WrapIcon(SceneObject icon)
    {
      var wrapper = new ReferenceModelSceneObject(icon.Game);
      var parent = icon.GetParent();

      // The icon is detached before being added to the wrapper, which then joins the old parent
      // with the icon's DrawOrder.
      parent.RemoveChild(icon);
      wrapper.AddChild(icon);

      parent.AddChild(wrapper);

      wrapper.DrawOrder = icon.DrawOrder;
      
      return wrapper;
    }

    protected GameComponent WrapIcon(AbstractNode icon)
    {
      var wrapper = new ReferenceNode(icon.Game);
      var parent = icon.GetParent();

      parent.RemoveChild(icon);
      wrapper.AddChild(icon);

      parent.AddChild(wrapper);

      wrapper.DrawOrder = icon.DrawOrder;
      
      return wrapper;
    }

    protected virtual void CollectActions(GameComponent icon, string animName, int index = -1){
      var action = icon.CollectParallelAction(animName);

      icon.RemoveAction(animName);
      icon.AddAction(animName, action);

      // The "repeated" action is replaced on every call, so after several animation names only the
      // last one loops.
      icon.RemoveAction(RepeatedName);
      icon.AddAction(RepeatedName, new RepeatInterval(action));
    }

  }
}
