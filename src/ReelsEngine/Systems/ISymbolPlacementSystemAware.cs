/*
 * Lets an implementer receive a settable SymbolPlacementSystem reference.
 */
namespace ReelsEngine.Systems
{
  public interface ISymbolPlacementSystemAware
  {
    SymbolPlacementSystem SymbolPlacementSystem { get; set; }
  }
}
