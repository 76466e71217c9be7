/*
 * Scene node DTO without children that also carries the node's text.
 */
namespace AutomationApi.API.Dto
{
    class SceneTextDto : SceneDto
    {
        public string text;
    }
}
