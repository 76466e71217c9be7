/*
 * Enumerates scene element kinds; Other and Undefined are distinct members.
 */
namespace AutomationApi.Navigator.Mapping
{
    public enum SceneType
    {
        Game,
        Image,
        Video,
        Sound,
        Button,
        Text,
        TextEdit,
        Particles,
        Other,
        Undefined
    }
}
