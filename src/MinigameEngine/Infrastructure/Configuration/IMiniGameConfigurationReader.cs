/*
 * Contract for anything that produces the whole MiniGameConfiguration in one Read call.
 */
namespace MinigameEngine.Infrastructure.Configuration
{
    public interface IMiniGameConfigurationReader
    {
        MiniGameConfiguration Read();
    }
}
