/*
 * Supplies the icon id shown on each reel for an enumeration step. spinedReels and initialReels
 * are lists of rows, and each row holds one id per reel. GetNext first checks whether
 * SetMappedWinIndex mapped the step to a line position. If it did, GetNext returns the id stored
 * at that position in winTapes; otherwise it reads the spun rows, wrapping the step around their
 * count. A missing row or reel yields 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ReelsEngine
{
  public class DefaultIconEnumerator : IIconEnumerator
  {
    private List<List<int>> initialReels;
    protected List<List<int>> spinedReels;
    protected int[][] winTapes;
    protected uint[][] mappedWinIndex;

    protected int reelCount;
    protected int lineCount;

    public DefaultIconEnumerator(int reelCount, int lineCount)
    {
      this.reelCount = reelCount;
      this.lineCount = lineCount;

      winTapes = new int[reelCount][];
      mappedWinIndex = new uint[reelCount][];
    }

    public virtual void SetInitialReels(List<List<int>> initialReels)
    {
      this.initialReels = initialReels;
    }

    public virtual void SetSpinedReels(List<List<int>> spinedReels)
    {
      this.spinedReels = spinedReels;
    }

    public virtual int GetNext(int reelIndex, uint enumerationIndex)
    {
      if (spinedReels.Count > 0)
      {
        int mappedIndex = -1;
        if (mappedWinIndex[reelIndex] != null)
        {
          // The slot number where enumerationIndex is found becomes the position read from
          // winTapes for the same reel.
          mappedIndex = Array.FindIndex(mappedWinIndex[reelIndex], arg => arg == enumerationIndex);
        }

        if(mappedIndex != -1)
        {
          return winTapes[reelIndex][mappedIndex];
        }
        else
        {
          // Steps wrap over the rows; for example, with 5 rows, step 12 reads row 2.
          int line = (int)(enumerationIndex % spinedReels.Count);
          if (reelIndex < spinedReels[line].Count)
          {
            return spinedReels[line][reelIndex];
          }
        }
      }
      return 0;
    }

    public int GetInitial(int reelIndex, uint enumerationIndex)
    {
      // Unlike GetNext, this uses the step directly as the row index, with no wrapping.
      int index = (int)enumerationIndex;
      if (index < initialReels.Count && reelIndex < initialReels[index].Count)
      {
        return initialReels[index][reelIndex];
      }
      return 0;
    }

    public IEnumerable<IEnumerable<int>> WinTapes
    {
      get
      {
        return winTapes;
      }
      set
      {
        int reelIndex = 0;
        foreach (var reel in value)
        {
          // Each sequence goes to the next reel, starting at 0, so value may yield at most
          // reelCount sequences.
          SetWinTapes(reelIndex++, reel);
        }
      }
    }

    virtual public void SetWinTapes(int reel, IEnumerable<int> tapes)
    {
      winTapes[reel] = tapes.ToArray();
    }

    public void SetWinIndex(int reel, int line, int winIndex)
    {
      if (winTapes[reel] == null)
      {
        // This allocates lineCount slots on demand, whereas SetWinTapes replaces the whole array
        // with one of any length.
        winTapes[reel] = new int[lineCount];
      }
      winTapes[reel][line] = winIndex;
    }

    public virtual void SetMappedWinIndex(int reel, int line, uint enumerationId)
    {
      if (mappedWinIndex[reel] == null)
      {
        mappedWinIndex[reel] = new uint[lineCount];
      }

      mappedWinIndex[reel][line] = enumerationId;
    }

  }
}
