/*
 * Index-based navigation over board points. It looks up a point by index, steps forward a number
 * of steps, lists the path of points for a step count, and finds the next point matching given
 * feature types. It also measures path length between indices, highlights and resets a path, tests
 * whether one index is forward of another, and gives a perspective scale for a position.
 */
using System.Collections.Generic;
using Monosyne;

namespace TelmeRia.Slot.Components.BoardGame
{
   public interface IDanceBoardMapController
   {
      IDanceBoardPointController this[int pointIndex] { get; }

      IDanceBoardPointController GetNextFrom(int pointIndex, int stepsCount);

      IList<IDanceBoardPointController> GetPath(int startPointIndex, int stepsCount);

      IDanceBoardPointController GetNextPointByTypes(int currentPointIndex, IList<int> featureTypes);

      int GetPathLength(int startIndex, int endIndex);

      void HighlightPath(int startPointIndex, int stepsCount);

      void ResetPath();

      Vector2D GetPerspectiveScale(Vector2D position);

      bool IsPointForward(int startIndex, int endIndex);
   }
}
