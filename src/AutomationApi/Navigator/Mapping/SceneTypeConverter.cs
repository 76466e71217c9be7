/*
 * Builds a name for each SceneType value once, in the static constructor, so ToString is a
 * dictionary lookup rather than enum formatting on every call.
 */
namespace AutomationApi.Navigator.Mapping
{
    using System;
    using System.Collections.Generic;


    public class SceneTypeConverter
    {
        private static readonly Dictionary<SceneType, string> _mapping;

        static SceneTypeConverter()
        {
            var sceneTypeNames = Enum.GetValues(typeof(SceneType));

            _mapping = new Dictionary<SceneType, string>(sceneTypeNames.Length);
            foreach (var name in sceneTypeNames)
            {
                _mapping[(SceneType)name] = name.ToString();
            }
        }

        public static string ToString(SceneType type)
        {
            // A value that is not a declared member, such as a cast integer, has no entry and the
            // indexer throws KeyNotFoundException.
            return _mapping[type];
        }
    }
}
