/*
 * Wraps another config, reports extra lines beyond the visible slot and delegates everything else
 * to the wrapped config. Line count and slot size are computed once in the constructor, while
 * other values are read through on each call.
 */
using System;

using Monosyne;

namespace ReelsEngine
{
  public class InternalReelsConfig : IReelsConfig
  {
    protected IReelsConfig config;
    protected Vector2D slotSize;
    protected int lineCount;
    private Vector2D offset;
    protected int additionalLines;

    public InternalReelsConfig(IReelsConfig config)
    {
      this.config = config;
      int offsetH = (int)(Math.Abs(config.Offset.Y)  / config.SymbolSize.Y);
      // Example: slot height 300, symbol height 100 and Offset.Y -150 give offsetH 1 and lineCount
      // 3 + 1 + 1 = 5; the slot height then becomes 100 * 4 = 400.
      lineCount = (int)Math.Ceiling(config.SlotSize.Y / config.SymbolSize.Y) + 1 + offsetH;
      slotSize = new Vector2D(config.SlotSize.X, config.SymbolSize.Y * (lineCount-1));

    }

    #region IReelsConfig implementation

    public virtual int ReelCount{ get { return config.ReelCount; } }

    public virtual int LineCount{  get { return lineCount; } }

    public Vector2D SlotPosition { get { return config.SlotPosition; } }

    public virtual Vector2D SlotSize { get { return slotSize; } }

    public virtual Vector2D SymbolSize { get { return config.SymbolSize; } }

    public virtual Vector2D Offset { get { return config.Offset; } }

    public virtual int AdditionalLines { get { return additionalLines + 1; } }

    public virtual float FPS { get { return config.FPS; } }

    public virtual Func<float, float, float, float> GetStartEasing(int reelIndex)
    {
      return config.GetStartEasing(reelIndex);
    }

    public virtual Func<float, float, float, float> GetStopEasing(int reelIndex)
    {
      return config.GetStopEasing(reelIndex);
    }

    #endregion
  }
}
