using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace CALRATOR.ModBus.SPISC
{
    /// <summary>
    /// Сохранение объектов (карт регистров, настроек) в строку и обратно: BinaryFormatter в Base64
    /// </summary>
    public static class ObjToStr
    {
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
                    return new BinaryFormatter().Deserialize(ms);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
