// Stands in for the Java VM and JNI under Xamarin.Android: an in-process heap of Java objects reached through
// handles, the Java classes whose code is written in C# (JavaClass), and calls between Java and managed peers.
// A method that no class in an object's chain has throws NoSuchMethodError, as on a device lacking that library.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Runtime;

namespace Java.Interop
{
    internal static class JavaVm
    {
        private static readonly object Sync = new object();
        private static readonly Dictionary<IntPtr, JavaVmObject> References = new Dictionary<IntPtr, JavaVmObject>();
        private static readonly Dictionary<string, JavaClass> Classes = new Dictionary<string, JavaClass>();
        private static readonly Dictionary<string, IntPtr> ClassReferences = new Dictionary<string, IntPtr>();
        private static readonly List<Tuple<string, string>> MethodIds = new List<Tuple<string, string>> { null };
        private static long _nextHandle;

        private const BindingFlags AllInstance = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        static JavaVm()
        {
            Define(Com.Galsazo.Events.EventJavaClass.Create());
            Define(Com.Galsazo.IxroLix.IxroLixJavaClass.Create());
            Define(Com.Galsazo.IxroLix.IxroLixJavaClass.CreateEventClass());
        }

        public static IntPtr NewRef(JavaVmObject value)
        {
            if (value == null)
                return IntPtr.Zero;
            lock (Sync)
            {
                // Handles count up from 1 and are never reused, so a stale or deleted handle makes
                // Deref throw, whereas JNI on a device has undefined behaviour for one or aborts
                // under CheckJNI.
                var handle = new IntPtr(++_nextHandle);
                References[handle] = value;
                return handle;
            }
        }

        public static JavaVmObject Deref(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
                return null;
            lock (Sync)
            {
                if (!References.TryGetValue(handle, out var value))
                    throw new ArgumentException($"JNI reference 0x{handle.ToInt64():x} is not valid");
                return value;
            }
        }

        public static void DeleteRef(IntPtr handle)
        {
            // Deleting an unknown or already deleted handle does nothing here, where JNI under
            // CheckJNI aborts on it.
            lock (Sync)
                References.Remove(handle);
        }

        public static void Define(JavaClass javaClass)
        {
            lock (Sync)
                Classes[javaClass.Name] = javaClass;
        }

        private static JavaClass Defined(string name)
        {
            lock (Sync)
                return name != null && Classes.TryGetValue(name, out var c) ? c : null;
        }

        public static IntPtr ClassRef(string name)
        {
            lock (Sync)
            {
                if (!ClassReferences.TryGetValue(name, out var handle))
                {
                    var classObject = new JavaVmObject("java/lang/Class", name);
                    classObject.Chain.Add("java/lang/Class");
                    ClassReferences[name] = handle = NewRef(classObject);
                }
                return handle;
            }
        }

        public static IntPtr MethodId(string name, string signature)
        {
            lock (Sync)
            {
                MethodIds.Add(Tuple.Create(name, signature));
                return new IntPtr(MethodIds.Count - 1);
            }
        }

        public static Tuple<string, string> Method(IntPtr id)
        {
            lock (Sync)
                return MethodIds[id.ToInt32()];
        }

        /// <summary>Binds a managed peer to the Java object of a handle; without a transfer the peer takes its own reference.</summary>
        public static IntPtr Bind(IJavaObject peer, IntPtr handle, JniHandleOwnership transfer)
        {
            var target = Deref(handle);
            if (target.Peer == null)
                target.Peer = peer;
            return transfer == JniHandleOwnership.DoNotTransfer ? NewRef(target) : handle;
        }

        /// <summary>A new Java object of a managed subclass, bound to it.</summary>
        public static IntPtr CreatePeer(IJavaObject peer)
        {
            var created = Create(peer.GetType());
            created.Peer = peer;
            return NewRef(created);
        }

        /// <summary>Unbinds a managed peer and releases its reference.</summary>
        public static void Release(IJavaObject peer, IntPtr handle)
        {
            var target = Deref(handle);
            if (target.Peer == peer)
                target.Peer = null;
            DeleteRef(handle);
        }

        /// <summary>The Java name of a managed type: its Register name, or for a managed subclass its own name.</summary>
        public static string JavaName(Type type)
        {
            var register = type.GetCustomAttribute<RegisterAttribute>(false);
            if (register != null)
                return register.Name;
            if (type == typeof(string))
                return "java/lang/String";
            return type.FullName.Replace('.', '/');
        }

        /// <summary>A new Java object of the class of a managed type; its class chain follows the type's bases and interfaces.</summary>
        public static JavaVmObject Create(Type type, object value = null)
        {
            var created = new JavaVmObject(JavaName(type), value);
            for (var t = type; t != null && typeof(IJavaObject).IsAssignableFrom(t); t = t.BaseType)
                AddClass(created, JavaName(t));
            foreach (var i in type.GetInterfaces().Where(i => i.GetCustomAttribute<RegisterAttribute>(false) != null))
                AddClass(created, JavaName(i));
            AddClass(created, "java/lang/Object");
            return created;
        }

        /// <summary>A new Java object of a class written here.</summary>
        public static JavaVmObject Create(string className, object value = null)
        {
            var created = new JavaVmObject(className, value);
            AddClass(created, className);
            AddClass(created, "java/lang/Object");
            return created;
        }

        private static void AddClass(JavaVmObject target, string name)
        {
            for (var c = name; c != null; c = Defined(c)?.SuperName)
                if (!target.Chain.Contains(c))
                    target.Chain.Add(c);
        }

        /// <summary>The Java form of a managed value: a Java object for a reference, the value itself for a primitive.</summary>
        public static object ToJava(object value) => value is string || value is IJavaObject ? FromManaged(value) : value;

        public static JavaVmObject FromManaged(object value)
        {
            switch (value)
            {
                case null: return null;
                case string s: return Create("java/lang/String", s);
                case IJavaObject j: return Deref(j.Handle);
                default: throw new ArgumentException($"{value.GetType()} has no Java form");
            }
        }

        public static object ToManaged(object javaValue, Type type)
        {
            if (javaValue is JavaVmObject o)
            {
                if (type == typeof(object))
                    type = o.Value is string ? typeof(string) : typeof(Java.Lang.Object);
                if (type == typeof(string))
                    return o.Value as string;
                return Java.Lang.Object.Wrap(o, type);
            }
            if (javaValue == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            return Convert.ChangeType(javaValue, type);
        }

        /// <summary>Runs the Java constructor of the given signature, found along the object's class chain.</summary>
        public static void Construct(JavaVmObject target, string signature, object[] args)
        {
            var constructor = FindBody(target, "<init>." + signature);
            if (constructor != null)
                constructor(target, args);
            else if (signature != "()V")
                throw new Java.Lang.NoSuchMethodError($"{target.ClassName}.<init>{signature}");
        }

        /// <summary>
        /// Calls a Java method. A virtual call reaches a managed peer's own implementation of the method first
        /// (an override or an interface implementation outside the bindings); otherwise the Java code runs.
        /// </summary>
        public static object Invoke(JavaVmObject target, string name, string signature, object[] args, bool virtualCall)
        {
            // A null target throws NullPointerException here, where JNI given a null object aborts
            // the process under CheckJNI.
            if (target == null)
                throw new Java.Lang.NullPointerException($"{name}{signature} called on null");
            if (virtualCall && target.Peer != null)
            {
                var managed = FindManaged(target.Peer.GetType(), name, signature);
                if (managed != null)
                    return CallManaged(target.Peer, managed, args, signature);
            }
            var body = FindBody(target, name + "." + signature);
            if (body == null)
                throw new Java.Lang.NoSuchMethodError($"{target.ClassName}.{name}{signature}");
            return body(target, args);
        }

        public static object InvokeStatic(string className, string name, string signature, object[] args)
        {
            for (var c = Defined(className); c != null; c = Defined(c.SuperName))
                if (c.Methods.TryGetValue(name + "." + signature, out var body))
                    return body(null, args);
            throw new Java.Lang.NoSuchMethodError($"{className}.{name}{signature}");
        }

        public static object GetStaticField(string className, string encodedField)
        {
            for (var c = Defined(className); c != null; c = Defined(c.SuperName))
                if (c.StaticFields.TryGetValue(encodedField, out var value))
                    return value;
            throw new Java.Lang.NoSuchFieldError($"{className}.{encodedField}");
        }

        private static Func<JavaVmObject, object[], object> FindBody(JavaVmObject target, string key)
        {
            foreach (var name in target.Chain)
            {
                var c = Defined(name);
                if (c != null && c.Methods.TryGetValue(key, out var body))
                    return body;
            }
            return null;
        }

        private static MethodInfo FindManaged(Type type, string name, string signature)
        {
            foreach (var t in new[] { type }.Concat(Bases(type)).Concat(type.GetInterfaces()))
            {
                foreach (var member in t.GetMembers(AllInstance | BindingFlags.DeclaredOnly))
                {
                    var register = member.GetCustomAttribute<RegisterAttribute>(false);
                    if (register == null || register.Name != name || register.Signature != signature)
                        continue;
                    var method = member as MethodInfo ?? (member as PropertyInfo)?.GetMethod;
                    if (method == null)
                        continue;
                    var implementation = t.IsInterface
                        ? Implementation(type, t, method)
                        : method.GetBaseDefinition() == method && !method.IsVirtual ? method : Override(type, method);
                    // What the bindings themselves declare is Java code: only a managed subclass's own code is managed.
                    return implementation != null && !IsBinding(implementation.DeclaringType) ? implementation : null;
                }
            }
            return null;
        }

        private static IEnumerable<Type> Bases(Type type)
        {
            for (var t = type.BaseType; t != null; t = t.BaseType)
                yield return t;
        }

        private static MethodInfo Implementation(Type type, Type iface, MethodInfo method)
        {
            if (type.IsInterface)
                return null;
            var map = type.GetInterfaceMap(iface);
            var index = Array.IndexOf(map.InterfaceMethods, method);
            return index < 0 ? null : map.TargetMethods[index];
        }

        private static MethodInfo Override(Type type, MethodInfo method)
        {
            var definition = method.GetBaseDefinition();
            for (var t = type; t != null; t = t.BaseType)
                foreach (var m in t.GetMethods(AllInstance | BindingFlags.DeclaredOnly))
                    if (m.GetBaseDefinition() == definition)
                        return m;
            return method;
        }

        private static bool IsBinding(Type type)
        {
            return type.GetCustomAttribute<RegisterAttribute>(false)?.DoNotGenerateAcw == true;
        }

        private static object CallManaged(object peer, MethodInfo method, object[] args, string signature)
        {
            var parameters = method.GetParameters();
            var managedArgs = new object[parameters.Length];
            for (var i = 0; i < parameters.Length; i++)
                managedArgs[i] = ToManaged(args[i], parameters[i].ParameterType);
            object result;
            try
            {
                result = method.Invoke(peer, managedArgs);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            ParameterCodes(signature, out var returnCode);
            return returnCode == 'L' ? FromManaged(result) : result;
        }

        /// <summary>The type codes of a signature's parameters (L for any reference) and of its return type.</summary>
        public static char[] ParameterCodes(string signature, out char returnCode)
        {
            var codes = new List<char>();
            var i = signature.IndexOf('(') + 1;
            while (signature[i] != ')')
                codes.Add(ReadCode(signature, ref i));
            i++;
            returnCode = ReadCode(signature, ref i);
            return codes.ToArray();
        }

        private static char ReadCode(string signature, ref int i)
        {
            var c = signature[i];
            if (c == '[')
            {
                i++;
                ReadCode(signature, ref i);
                return 'L';
            }
            i = c == 'L' ? signature.IndexOf(';', i) + 1 : i + 1;
            return c;
        }

        public static unsafe object[] ReadArgs(string signature, JniArgumentValue* args)
        {
            var codes = ParameterCodes(signature, out _);
            var values = new object[codes.Length];
            for (var i = 0; i < codes.Length; i++)
            {
                var value = args[i].Read(codes[i]);
                values[i] = value is IntPtr handle ? Deref(handle) : value;
            }
            return values;
        }

        /// <summary>Splits a member encoded as "name.signature".</summary>
        public static string Split(string encodedMember, out string signature)
        {
            var dot = encodedMember.IndexOf('.');
            signature = encodedMember.Substring(dot + 1);
            return encodedMember.Substring(0, dot);
        }
    }
}
