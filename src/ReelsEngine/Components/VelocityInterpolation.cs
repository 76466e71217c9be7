/*
 * Interpolates a Vector2D from a start to an end value over a duration, set up through the
 * chainable WithParameters and WithTimeFunction. Each Step adds to the elapsed time and turns it
 * into a progress fraction. The time function, called as (t, 0, 1), reshapes that fraction, and
 * the interpolation function turns the result into Value. Set the time function before stepping,
 * since Update calls it without a null check.
 */
namespace ReelsEngine.Components
{
  using System;
  using Monosyne;

  public class VelocityInterpolation : IEquatable<VelocityInterpolation>
  {
    private Func<float, float, float, float> timeFunction;
    private Func<Vector2D, Vector2D, float, Vector2D> interpolationFunction;
    private Vector2D startValue;
    private Vector2D endValue;
    private Vector2D curValue;
    private float duration;
    private float elapsedTime;

    public VelocityInterpolation()
    {
      curValue = Vector2D.Zero;
    }

    public VelocityInterpolation WithParameters
      (float duration, Vector2D start, Vector2D end,
            Func<Vector2D, Vector2D, float, Vector2D> intFunc)
    {
      this.duration = duration;
      this.startValue = start;
      this.endValue = end;
      this.interpolationFunction = intFunc;
      return this;
    }

    public VelocityInterpolation WithTimeFunction(Func<float, float, float, float> func)
    {
      timeFunction = func;
      return this;
    }

    public Vector2D Value
    {
      get { return this.curValue; }
    }

    public void Step(float time)
    {
      var elTime = elapsedTime + time;
      Update(elTime);
      elapsedTime = elTime;
    }

    public bool IsDone
    {
      get
      {
        // A negative duration is never done; a zero duration counts as done before any Step.
        return duration >= 0 && elapsedTime >= duration;
      }
    }

    protected void Update(float elapsedTime)
    {
      if (interpolationFunction != null)
      {
        // A non-positive duration jumps straight to t = 1; otherwise t is clamped, e.g. duration
        // 0.5 gives t = 0.5 at elapsed 0.25 and t = 1 at elapsed 0.75.
        var t = 1.0f;

        if (duration > 0)
        {
          t = System.Math.Min(1, elapsedTime / duration);
        }
               
        this.curValue = interpolationFunction(startValue, endValue,
          this.timeFunction(t, 0.0f, 1.0f));
      }
    }

    /// <summary>
    /// Compares setup only: elapsed time and current value are ignored, and both delegates are
    /// compared by runtime type alone.
    /// </summary>
    public bool Equals(VelocityInterpolation obj)
    {
       return obj != null 
        && (this.duration == obj.duration
        && this.startValue.Equals(obj.startValue)
        && this.endValue.Equals(obj.endValue)
        && this.interpolationFunction.GetType() == obj.interpolationFunction.GetType()
        && this.timeFunction.GetType() == obj.timeFunction.GetType());      
    }

    public override bool Equals(object obj)
    {
      return Equals(obj as VelocityInterpolation);
    }

    public override int GetHashCode()
    {
      return (
          ((int)(this.startValue.X * 1000000) << 26)
        | ((int)(this.startValue.Y * 1000000) << 20)
        | ((int)(this.endValue.X * 1000000) << 14)
        | ((int)(this.endValue.Y * 1000000) << 8)
        | ((int)(this.duration * 100_000_000) << 0)
        ) 
        ^ this.interpolationFunction.GetType().GetHashCode() 
        ^ this.timeFunction.GetType().GetHashCode();
    }
  }
}
