using System;

namespace Slots.Common.Scene.Resources
{
    /// <summary>
    /// Allows up to maxInstances controls of the class to live at the same time (with no argument, any number);
    /// without it a control is unique.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class NotUniquePerMomentAttribute : Attribute
    {
        public NotUniquePerMomentAttribute(int maxInstances = int.MaxValue)
        {
            MaxInstances = maxInstances;
        }

        public int MaxInstances { get; }
    }
}
