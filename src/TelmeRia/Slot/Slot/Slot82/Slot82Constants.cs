/*
 * Holds icon ids; a multiplied split wild super stack is relabelled as the plain wild.
 */
namespace TelmeRia.Slot.Slot.Slot82
{
  using ReelsEngine;

  class Slot82Constants
  {
    public const int WildIconId = 2;
    public const int SplitWildIconId = 17;
  }
}
