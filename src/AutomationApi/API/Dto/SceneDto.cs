/*
 * Serialised form of one scene node: id, state names, touchability, type name and visibility.
 */
namespace AutomationApi.API.Dto
{
    class SceneDto
    {
        public string id;
        public string[] states;
        public bool touchable;
        public string type;
        public bool visible;
    }
}
