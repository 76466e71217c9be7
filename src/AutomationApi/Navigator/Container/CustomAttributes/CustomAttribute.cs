/*
 * Constant names for the Visible and Touchable custom attributes.
 */
namespace AutomationApi.Navigator.Container.CustomAttributes
{
    internal class CustomAttribute
    {
        public const string Visible = "Visible";
        public const string Touchable = "Touchable";
    }
}
