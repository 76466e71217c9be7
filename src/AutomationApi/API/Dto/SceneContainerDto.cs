/*
 * Scene node DTO that also carries child nodes; children starts as an empty array, not null.
 */
namespace AutomationApi.API.Dto
{
    class SceneContainerDto : SceneDto
    {
        public SceneDto[] children = new SceneDto[0];
    }
}
