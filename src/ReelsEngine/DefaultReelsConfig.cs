/*
 * Holds slot geometry, reel and line counts and a frame rate. FPS defaults to 60, and Offset keeps
 * its default value until set. The per-reel easing arrays are sized by the reel count given to the
 * constructor.
 */
using System;
using Monosyne.Utils.Tweeners;
using Monosyne;

namespace ReelsEngine
{
  public class DefaultReelsConfig : IReelsConfig
  {
    private Func<float, float, float, float>[] startEasings;
    private Func<float, float, float, float>[] stopEasings;

    public DefaultReelsConfig(Vector2D slotPosition, Vector2D slotSize, Vector2D symbolSize, int reelCount, int lineCount)
    {
      startEasings = new Func<float, float, float, float>[reelCount];
      stopEasings = new Func<float, float, float, float>[reelCount];

      SlotPosition = slotPosition;
      SlotSize = slotSize;
      SymbolSize = symbolSize;
      ReelCount = reelCount;
      LineCount = lineCount;
      FPS = 60;
    }

    #region IReelsConfig implementation

    public Vector2D SlotPosition{ get; set; }

    public Vector2D SlotSize{ get; set; }

    public Vector2D SymbolSize{ get; set; }

    public Vector2D Offset{ get; set; }

    public float FPS{ get; set; }

    public int ReelCount{ get; set; }

    public int LineCount{ get; set; }

    public void SetStartEasing(int reelIndex, Func<float, float, float, float> easing)
    {
      // An index at or above ReelCount is ignored without error.
      if (reelIndex < ReelCount)
      {
        startEasings[reelIndex] = easing;
      }
    }

    public void SetStopEasing(int reelIndex, Func<float, float, float, float> easing)
    {
      if(reelIndex < ReelCount)
      {
        stopEasings[reelIndex] = easing;
      }
    }

    public Func<float, float, float, float> GetStartEasing(int reelIndex)
    {
      // Returns Sine.EaseOut for every reel index.
      return Sine.EaseOut;
    }

    public Func<float, float, float, float> GetStopEasing(int reelIndex)
    {
      // Returns Back.EaseInOut for every reel index.
      return Back.EaseInOut;
    }

    #endregion
  }
}
