/*
 * Supplies string values for the custom attributes "Visible" and "Touchable", keyed by name. Each
 * value is computed from the container at lookup time and rendered as "True" or "False" by
 * bool.ToString.
 */
using System;
using System.Collections.Generic;
using AutomationApi.API.Dto;
using AutomationApi.API.Ext;
using AutomationApi.Navigator.Container;
using AutomationApi.Navigator.Container.CustomAttributes;
using AutomationApi.V2.API.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V2;

namespace AutomationApi.V2.Navigator.Container
{
    internal class SceneV2CustomAttributeProvider : ICustomAttributeProvider
    {
        private readonly Dictionary<string, Func<IGameComponentContainer, string>> _attributesProvider; 
        public SceneV2CustomAttributeProvider()
        {

            _attributesProvider = new Dictionary<string, Func<IGameComponentContainer, string>>
            {
                {
                    "Visible",
                    s =>
                    {
                        var coordinateSystem = s.GetCoordinateSystem();
                        SceneObject scene = s.Source as SceneObject;

                        // Visible means on screen within the container's own coordinate system.
                        return (s.IsVisibleOnScreen(coordinateSystem)).ToString();
                    }
                },
                {  
                    "Touchable", 
                    s =>
                    {
                        var coordinateSystem = s.GetCoordinateSystem();

                        // Requires a SceneObject source, the IsTouchable extension, and on-screen
                        // visibility. A non-scene source always yields "False".
                        return (s.Source is SceneObject && ((SceneObject) s.Source).IsTouchable() &&
                                s.IsVisibleOnScreen(coordinateSystem)).ToString();
                        
                    }
                },
            };
        }
        public string GetValue(IGameComponentContainer obj, string attribute)
        {
            // An unknown attribute makes the dictionary indexer throw KeyNotFoundException, so
            // IsCustomAttribute should be checked first.
            return _attributesProvider[attribute](obj);
        }

        public bool IsCustomAttribute(string attribute)
        {
            // Uses the default dictionary comparer, so attribute names are matched
            // case-sensitively.
            return _attributesProvider.ContainsKey(attribute);
        }
    }
}
