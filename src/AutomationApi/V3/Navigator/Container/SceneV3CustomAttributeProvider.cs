/*
 * Answers two named attributes, "Visible" and "Touchable", by computing a string from a container
 * on demand. Results are bool.ToString output, "True" or "False". IsCustomAttribute tells callers
 * which names are handled. GetValue throws KeyNotFoundException for any other name.
 */
using System;
using System.Collections.Generic;
using Monosyne.Scene.V3;
using AutomationApi.V3.API.Ext;
using AutomationApi.API.Ext;
using AutomationApi.Navigator.Container;
using AutomationApi.Navigator.Container.CustomAttributes;

namespace AutomationApi.V3.Navigator.Container
{
    internal class SceneV3CustomAttributeProvider : ICustomAttributeProvider
    {
        private readonly Dictionary<string, Func<IGameComponentContainer, string>> _attributesProvider;

        public SceneV3CustomAttributeProvider()
        {
            _attributesProvider = new Dictionary<string, Func<IGameComponentContainer, string>>
                {
                    {
                        "Visible", s =>
                            {
                                var coordinateSystem = s.GetCoordinateSystem();
                                var abstractNode = s.Source;
                                // Visibility here means the on-screen test in the container's
                                // coordinate system, not the node's Visible flag.
                                return s.IsVisibleOnScreen(coordinateSystem).ToString();
                            }
                    },
                    {
                        "Touchable", s =>
                            {
                                var coordinateSystem = s.GetCoordinateSystem();
                                // A source that is not an AbstractNode becomes null here.
                                // IsTouchable then sees no WidgetNode and returns false, so such
                                // containers report "False".
                                var abstractNode = s.Source as AbstractNode;
                                bool isVisible = s.IsVisible();
                                // The node must pass the widget, ancestor and visibility checks of
                                // IsTouchable, and must also be on screen.
                                var isTouchable = abstractNode.IsTouchable() &&
                                       s.IsVisibleOnScreen(coordinateSystem);
                                return isTouchable.ToString();
                            }
                    }
                };
        }
     
        public string GetValue(IGameComponentContainer obj, string attribute)
        {
          return _attributesProvider[attribute].Invoke(obj);
        }

        public bool IsCustomAttribute(string attribute)
        {
            return _attributesProvider.ContainsKey(attribute);
        }
    }
}
