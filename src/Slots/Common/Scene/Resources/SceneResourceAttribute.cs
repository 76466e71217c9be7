using System;
using System.Text.RegularExpressions;

namespace Slots.Common.Scene.Resources
{
    /// <summary>
    /// Names the scene file a UI control is built from.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class SceneResourceAttribute : Attribute
    {
        public SceneResourceAttribute(string path, SceneAspect aspect = SceneAspect.None)
        {
            Path = path;
            Aspect = aspect;
        }

        public string Path { get; }

        public SceneAspect Aspect { get; }

        /// <summary>
        /// True when the scene is loaded from the content of the running slot rather than the common content.
        /// </summary>
        public virtual bool IsSlotResource => false;

        /// <summary>
        /// True when the path is resolved at run time (its {placeholders} filled in) before loading.
        /// </summary>
        public virtual bool IsDynamic => false;

        /// <summary>
        /// The path to load. In a dynamic path the n-th {placeholder} takes the n-th value; a placeholder
        /// with no value keeps the text written between its braces.
        /// </summary>
        public string GetPath(params object[] values)
        {
            if (!IsDynamic) return Path;
            var index = 0;
            return Regex.Replace(Path, @"\{([^}]*)\}", match =>
            {
                var value = values != null && index < values.Length ? values[index] : null;
                index++;
                return value?.ToString() ?? match.Groups[1].Value;
            });
        }
    }
}
