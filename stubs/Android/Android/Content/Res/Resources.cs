// Stands in for Android.Content.Res.Resources: the app's resources, whose ids are the constants of the
// Resource classes of the app's assembly (Resource.Designer.cs); an unknown resource has id 0.
using System;
using System.Linq;
using System.Reflection;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        private readonly Assembly _assembly;

        internal Resources(Assembly assembly)
        {
            _assembly = assembly;
        }

        public int GetIdentifier(string name, string defType, string defPackage)
        {
            if (_assembly == null || string.IsNullOrEmpty(name) || string.IsNullOrEmpty(defType))
                return 0;
            var kind = char.ToUpperInvariant(defType[0]) + defType.Substring(1);
            var field = _assembly.GetTypes()
                .Where(t => t.Name == kind && t.DeclaringType?.Name == "Resource")
                .Select(t => t.GetField(name, BindingFlags.Public | BindingFlags.Static))
                .FirstOrDefault(f => f != null && f.FieldType == typeof(int));
            return field == null ? 0 : (int) field.GetValue(null);
        }
    }
}
