/*
 * Declares JSON conversion of objects to text and back, by runtime type or generic type.
 */
using System;
namespace PubAutoPosLib.InterFace
{
    /// <summary>
    /// 定义一个序列化接口
    /// </summary>
    public interface IJsonSerializer
    {

        string Serialize(object obj);
        object Deserialize(string value, Type type);
        T Deserialize<T>(string value) where T : class;
    }
}
