namespace MinigameEngine.Infrastructure.Interface
{
    /// <summary>
    /// A round component whose presence makes the next user pick end the game.
    /// </summary>
    public interface IEndGameComponent : IRoundComponent
    {
    }
}
