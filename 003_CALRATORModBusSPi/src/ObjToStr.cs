/*
 * Turns an object graph into a Base64 string with BinaryFormatter, and turns such a string back
 * into objects. Either direction returns null instead of throwing. On the way back, a nested
 * binder resolves every type named in the stream and rejects any type outside a fixed set. A
 * rejected type raises an exception inside deserialization, so the whole call returns null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace CALRATOR.ModBus.SPISC
{
    /// <summary>
    /// Сохранение объектов (карт регистров, настроек) в строку и обратно: BinaryFormatter в Base64
    /// </summary>
    public static class ObjToStr
    {
        /// <summary>
        /// Same result as the single-argument overload, handed back through an out parameter.
        /// </summary>
        public static void SerializeToString(object obj, out string result)
        {
            result = SerializeToString(obj);
        }

        public static string SerializeToString(object obj)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    new BinaryFormatter().Serialize(ms, obj);
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
            catch (Exception)
            {
                // Any failure ends here, for example an object graph holding a type not marked
                // serializable.
                return null;
            }
        }

        // Пустая или испорченная строка дает null
        public static object DeserializeFromString(string str)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(str)))
                {
                    // With the binder set, every type named in the stream goes through BindToType
                    // before it is created.
                    return new BinaryFormatter { Binder = new SavedTypesBinder() }.Deserialize(ms);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Допускает только типы, которые программа сама сохраняет в строку: типы сборок CALRATOR.ModBusAPI и программы
        /// (карты регистров, переменные, группы), List&lt;&gt; и массивы из них, System.Drawing.Color, простые типы и строки
        /// </summary>
        sealed class SavedTypesBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Passing false makes an unresolvable name return null, so unknown and refused
                // types both end in the same exception.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsSavedType(type))
                    throw new SerializationException("Недопустимый тип в сохранённых данных: " + typeName);
                return type;
            }

            static bool IsSavedType(Type type)
            {
                // Arrays are judged by their element type, recursively. For example, Color[] is
                // allowed.
                if (type.IsArray)
                    return IsSavedType(type.GetElementType());
                // Only List<T> is accepted among generics, and only when every type argument
                // passes too. List<List<int>> passes, while any other generic type is refused.
                if (type.IsGenericType)
                    return type.GetGenericTypeDefinition() == typeof(List<>) && type.GetGenericArguments().All(IsSavedType);
                // IsPrimitive is false for types such as DateTime and decimal, so these are
                // refused unless they come from one of the two named assemblies.
                return type.IsPrimitive || type == typeof(string) || type == typeof(Color)
                    || type.Assembly == typeof(CALRATOR.ModBusAPI.ModBusSlaveDevice).Assembly || type.Assembly == typeof(ObjToStr).Assembly;
            }
        }
    }
}
