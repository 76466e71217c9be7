/*
 * Creates the container that wraps a scene object under a given parent.
 */
namespace AutomationApi.Navigator.Container
{
    interface IContainerFactory
    {
        IGameComponentContainer CreateGameComponentContainer(object source, IGameComponentContainer parent);
    }
}
