// Stand-in for Unity's serializer as it sets up a new component of the game's: a serialized
// string, array or list is never left null, and neither is a serializable class, struct fields
// included (down to Unity's depth limit of 7).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serializer
    {
        internal static bool IsSerialized(FieldInfo field)
        {
            return !field.IsStatic && !field.IsInitOnly && !field.IsLiteral
                && (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
                && !field.IsDefined(typeof(NonSerializedAttribute), false);
        }

        internal static void FillDefaults(Component component)
        {
            if (component.GetType().Assembly != typeof(Serializer).Assembly)
            {
                Fill(component, component.GetType(), 0);
            }
        }

        static void Fill(object target, Type type, int depth)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(field))
                    {
                        object value = Default(field.FieldType, field.GetValue(target), depth);
                        field.SetValue(target, value);
                    }
                }
            }
        }

        static object Default(Type type, object value, int depth)
        {
            if (type == typeof(string))
            {
                return value ?? "";
            }
            if (typeof(Object).IsAssignableFrom(type) || depth >= 7)
            {
                return value;
            }
            if (type.IsArray)
            {
                return value ?? Array.CreateInstance(type.GetElementType(), 0);
            }
            // Any generic type implementing IList gets a new instance here; Unity serializes only
            // List<T> among generic collections and leaves other such fields alone.
            if (typeof(IList).IsAssignableFrom(type) && type.IsGenericType)
            {
                return value ?? Activator.CreateInstance(type);
            }
            bool serializable = type.IsDefined(typeof(SerializableAttribute), false) && !type.IsPrimitive && !type.IsEnum;
            if (!serializable || type.Assembly == typeof(Serializer).Assembly)
            {
                return value;
            }
            if (value == null)
            {
                if (type.IsValueType || type.GetConstructor(Type.EmptyTypes) == null)
                {
                    return value;
                }
                value = Activator.CreateInstance(type);
            }
            Fill(value, type, depth + 1);
            return value;
        }
    }
}
