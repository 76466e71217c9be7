namespace TelmeRia.Core.BaseGame
{
    /// <summary>
    /// This is a base class of all game logic classes, that can be accessed externally (i.e. by game integrator)
    /// </summary>
    public abstract class AbstractGameLogic
    { }
}
