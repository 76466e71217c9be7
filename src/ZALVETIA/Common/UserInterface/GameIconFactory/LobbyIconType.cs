/*
 * Enumerates lobby icon kinds with Value strings; Big and Tall also carry a LobbyIconTemplate
 * type, and Inline has neither attribute.
 */
using ZALVETIA.Common.UI.UserInterface.GameIconFactory;
using Monosyne.Ext;

namespace ZALVETIA.Common.UserInterface.GameIconFactory
{
	public enum LobbyIconType
	{
		[Value("")]
		Normal,
		[LobbyIconTemplate(LobbyIconTemplateType.Big)]
		[Value("Big")]
		Big,
		[Value("Featured")]
		Featured,
		[LobbyIconTemplate(LobbyIconTemplateType.Tall)]
		[Value("Tall")]
		Tall,
		Inline,
	}
}
