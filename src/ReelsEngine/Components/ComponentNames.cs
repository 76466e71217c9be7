/*
 * Holds the string keys for component names as static readonly fields, so they are fixed at
 * runtime but, unlike const, cannot serve as case labels or attribute arguments. Each value
 * repeats its field name except CalculationReadyFlag.
 */
namespace ReelsEngine.Components
{
  public class ComponentNames
  {
    public static readonly string Velocity = "Velocity";
    public static readonly string Position = "Position";
    public static readonly string ReelIndex = "ReelIndex";
    public static readonly string LineIndex = "LineIndex";
    public static readonly string DrawableIndex = "DrawableIndex";
    public static readonly string FinalPosition = "FinalPosition";
    public static readonly string PositionInReel = "PositionInReel";
    public static readonly string RelocatedFlag = "RelocatedFlag";
    public static readonly string AccelerationInterpolate = "AccelerationInterpolate";    
    public static readonly string BrakingInterpolate = "BrakingInterpolate";
    public static readonly string BrakingCalculationInfo = "BrakingCalculationInfo";
    public static readonly string AfterBraking = "AfterBraking";
    public static readonly string ProcessAnimation = "ProcessAnimation";
    public static readonly string DrawAnimation = "DrawAnimation";
    public static readonly string EnumerationIndex = "EnumerationIndex";
    /// <summary>
    /// The value drops the Flag suffix, so code that matches the raw string must use
    /// CalculationReady and not the field name.
    /// </summary>
    public static readonly string CalculationReadyFlag = "CalculationReady";
    public static readonly string Visible = "Visible";
    public static readonly string FinalEnumerationIndex = "FinalEnumerationIndex";
    public static readonly string MaxVelocity = "MaxVelocity";
    public static readonly string Cached = "Cached";
    public static readonly string NudgeCalculationInfo = "NudgeCalculationInfo";
  }
}
