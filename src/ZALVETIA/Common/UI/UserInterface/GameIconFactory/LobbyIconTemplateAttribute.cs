/*
 * Custom attribute that tags an element with a LobbyIconTemplateType, which is fixed at
 * construction and read back through IconType.
 */
using System;

namespace ZALVETIA.Common.UI.UserInterface.GameIconFactory
{
    public class LobbyIconTemplateAttribute : Attribute
    {
        public LobbyIconTemplateType IconType { get; }

        public LobbyIconTemplateAttribute(LobbyIconTemplateType iconType)
        {
            IconType = iconType;
        }
    }
}
