/*
 * Orders symbols by area, largest first, and breaks ties by greater width; for example, 2x2 comes
 * before 3x1, and 1-high 2-wide comes before 2-high 1-wide.
 */
using System.Collections.Generic;

namespace ReelsEngine
{
  public class SymbolComparer : IComparer<Symbol>
  {
    public int Compare(Symbol s1, Symbol s2)
    {
      var weight1 = Size(s1);
      var weight2 = Size(s2);

      if (weight1 > weight2)
      {
        return -1;
      }
      if (weight1 < weight2)
      {
        return 1;
      }



      if (s1.Width > s2.Width)
      {
        return -1;
      }

      if (s1.Width < s2.Width)
      {
        return 1;
      }
      return 0;
    }

    private int Size(Symbol symbol)
    {
      return symbol.Height * symbol.Width;
    }
  }
}
