/*
 * Computes and caches the distance covered by a velocity interpolation. It steps the interpolator
 * at a fixed step until it is done, sums the Y values and scales the sum by the step. Results are
 * cached per interpolator and step pair.
 */
using System;
using System.Collections.Generic;


using ReelsEngine.Components;

namespace ReelsEngine
{
  /// <summary>
  /// Represent pair interpolator:step
  /// </summary>
  internal class InterpolationPair: IEquatable<InterpolationPair>
  {
    public VelocityInterpolation Interpolator;
    public float Step;

    public InterpolationPair(VelocityInterpolation interpolator, float step)
    {
      Interpolator = interpolator;
      Step = step;
    }

    #region IEquatable implementation

    public bool Equals(InterpolationPair obj)
    {
      return obj != null && (Interpolator.Equals(obj.Interpolator) && Step == obj.Step);
    }

    #endregion

    public override bool Equals(object obj)
    {
      return Equals(obj as InterpolationPair);
    }

    public override int GetHashCode()
    {
      // For example, a step of 0.016 contributes 160 in the low bits, ORed with the interpolator's
      // hash shifted left by 4.
      return Interpolator.GetHashCode() << 4 | (int)(Step * 10000);
    }
  }

  public class IntegrationHelper
  {
    private Dictionary<InterpolationPair, float> integrationCache;

    public IntegrationHelper()
    {
      integrationCache = new Dictionary<InterpolationPair, float>();
    }

    /// <summary>
    /// Integrate interpolator with fixed step
    /// </summary>
    public float Integrate(VelocityInterpolation interpolator, float step)
    {
      float result;

      InterpolationPair pair = new InterpolationPair(interpolator, step);

      // The interpolator is run only on a cache miss; on a hit it is not stepped and keeps its
      // state.
      if (!integrationCache.TryGetValue(pair, out result))
      {
        result = IntegrateInternal(interpolator, step);
        integrationCache.Add(pair, result);
      }

      return result;
    }

    private float IntegrateInternal(VelocityInterpolation interpolator, float step)
    {
      float result = 0;

      while (!interpolator.IsDone)
      {
        interpolator.Step(step);
        result += interpolator.Value.Y;
      }


      // This is a rectangle sum: Y values 1, 2 and 3 at step 0.5 give 6 * 0.5 = 3. An interpolator
      // that is already done yields 0.
      return result * step;
    }
  }
}
