/*
 * A symbol with an index, height and width, plus a combined key that packs all three into decimal
 * digits.
 */
using System;
namespace ReelsEngine
{
  public class Symbol
  {
    public int Index { get; private set; }

    public int Height { get; private set; }

    public int Width { get; private set; }

    public int ComplexIndex { get; private set; }

    public Symbol(int index, int height, int width)
    {
      if (index > 99)
      {
        throw new System.NotSupportedException("If you see this, please correct GetComplexIndex method");
      }
      Index = index;
      Height = height;
      Width = width;
      // For example, index 5, height 2 and width 3 give 523.
      ComplexIndex = GetComplexIndex(index, height, width);
    }

    public static int GetComplexIndex(int index, int height, int width)
    {
      //!!!!!!!NOTE!!!!!!!!!
      //SUPPORT ONLY INCREASE TILL 99
      return index * 100 + height * 10 + width;
    }
  }
}
