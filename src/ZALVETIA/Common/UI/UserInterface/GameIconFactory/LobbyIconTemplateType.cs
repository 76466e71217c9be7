/*
 * Lists the four lobby icon layouts; Default is the zero value.
 */
namespace ZALVETIA.Common.UI.UserInterface.GameIconFactory
{
    public enum LobbyIconTemplateType
    {
        Default,
        Big,
        Inline,
        Tall
    }
}
