/*
 * Container node DTO that also carries the node's text.
 */
namespace AutomationApi.API.Dto
{
    class SceneTextContainerDto : SceneContainerDto
    {
        public string text;
    }
}
