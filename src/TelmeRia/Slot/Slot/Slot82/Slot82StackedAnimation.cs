/*
 * Stacked animation whose resource path is built from the icon id and the stack size.
 */
namespace TelmeRia.Slot.Slot.Slot82
{
  using TelmeRia.Slot.Components.Stack;
  using Slots.Common.Machines;
  using Monosyne;
  using Monosyne.Components;
  using Monosyne.Scene.V3;
  using ContentSystem.Scenes;

  class Slot82StackedAnimation : StackedAnimation
  {
    private const int SplitIconsStartId = 13;

    private const string PathFormat = "slot/stacked_anim_{0}/icon_{1:D2}_{2}x{3}.object";

    public Slot82StackedAnimation(IResourceFactory resourceFactory, AbstractNode placeholder, Vector2D iconBounds, SceneVersion version) : base(resourceFactory, placeholder, iconBounds, version) {
    }

    /// <summary>
    /// Ids below 13 use folder 0 and the rest use folder 1. The file number is id plus one, padded
    /// to two digits. Example: id 13 with a 2x3 size gives slot/stacked_anim_1/icon_14_2x3.object.
    /// </summary>
    protected override string GetStackAnimPath(int id, Size size) {
      return string.Format(PathFormat,
        id < SplitIconsStartId ? "0" : "1",
        id + 1, 
        size.Width,
        size.Height);
    }
  }
}
