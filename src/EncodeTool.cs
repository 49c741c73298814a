/*
 * Turns data into bytes and back for sending and receiving: length-prefixed framing, where
 * EncodePacket writes a 4-byte length before the data and DecodePacket peels one complete packet
 * off a receive cache. It also offers BinaryFormatter serialization, with types checked by a
 * binder when reading back, and protobuf-net serialization by generic or run-time type. EncodeMsg
 * writes two int codes followed by the protobuf bytes of a message's value. JsonToObject maps JSON
 * with LitJson after registering float and double conversions. All methods are static and keep no
 * state of their own apart from LitJson's global registrations.
 */
using LitJson;
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;


/// <summary>
/// 编码工具类
/// </summary>
public static class EncodeTool
{

    /// <summary>
    /// 包装器
    /// </summary>
    /// <param name="data">数据</param>
    public static byte[] EncodePacket(byte[] data)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                // BinaryWriter writes the Int32 length as 4 little-endian bytes and then the raw
                // data, so a 3-byte payload becomes 7 bytes: 03 00 00 00 followed by the payload.
                bw.Write(data.Length);
                bw.Write(data);
                byte[] bytes = new byte[ms.Length];
                // GetBuffer exposes the stream's internal array, which may be longer than what was
                // written, so only ms.Length bytes are copied out.
                Buffer.BlockCopy(ms.GetBuffer(), 0, bytes, 0, (int)ms.Length);
                return bytes;
            }
        }
    }

    /// <summary>
    /// 拆解器 如果字节数够，则返回拆解后的数组包，否则返回null
    /// </summary>
    /// <param name="dataCache">数据缓存</param>
    public static byte[] DecodePacket(ref List<byte> dataCache)
    {
        // Fewer than 4 bytes cannot yet hold the length header, so the cache is left untouched and
        // null tells the caller to wait for more data.
        if (dataCache.Count < 4)
        {
            return null;
        }

        // The reader works on a copy of the cache, so the list itself changes only once a whole
        // packet is present.
        using (MemoryStream ms = new MemoryStream(dataCache.ToArray()))
        {
            using (BinaryReader reader = new BinaryReader(ms))
            {
                int dataLength = reader.ReadInt32();
                // surplusLength counts every byte after the header and is taken before the body is
                // read.
                int surplusLength = (int)(ms.Length - ms.Position);
                // Example: a 10-byte cache whose header says 3 gives a surplus of 6, so the 3-byte
                // body is returned and the 3 bytes after it stay in the cache. If the header said
                // 8, null is returned and nothing is consumed.
                if (dataLength <= surplusLength)
                {
                    byte[] bytes = reader.ReadBytes(dataLength);
                    dataCache.Clear();
                    // ReadBytes returns only what is left in the stream, so asking for
                    // surplusLength here yields exactly the bytes that follow this packet, and
                    // they become the cache for the next call.
                    dataCache.AddRange(reader.ReadBytes(surplusLength));//解析出来的包
                    return bytes;
                }
                else
                {
                    return null;
                }
            }
        }
    }

    /// <summary>
    /// 通用的序列化方法
    /// </summary>
    /// <param name="value">对象</param>
    public static byte[] EncodeObj(object value)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryFormatter bf = new BinaryFormatter();
            // The object graph must be marked serializable for BinaryFormatter, and the result is
            // copied out at the stream's exact length, as in EncodePacket.
            bf.Serialize(ms, value);
            byte[] valueBytes = new byte[ms.Length];
            Buffer.BlockCopy(ms.GetBuffer(), 0, valueBytes, 0, (int)ms.Length);
            return valueBytes;
        }
    }

    /// <summary>
    /// 通用的反序列化方法
    /// </summary>
    /// <param name="valueBytes">字节数据</param>
    public static object DecodeObj(byte[] valueBytes)
    {
        using (MemoryStream ms = new MemoryStream(valueBytes))
        {
            BinaryFormatter bf = new BinaryFormatter();
            // The binder is asked about every type named in the stream. A type that IsAllowed
            // rejects makes Deserialize throw SerializationException instead of returning an
            // object.
            bf.Binder = new SafeBinder();
            return bf.Deserialize(ms);
        }
    }

    /// <summary>
    /// 反序列化时只允许本程序的类型、基础类型及常用集合
    /// </summary>
    private sealed class SafeBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Type.GetType returns null when the assembly-qualified name cannot be resolved, and
            // that case is refused the same way as a type that is not allowed.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsAllowed(type))
            {
                throw new SerializationException("不允许反序列化的类型: " + typeName);
            }
            return type;
        }

        private static bool IsAllowed(Type type)
        {
            if (type.IsArray)
            {
                // Arrays are judged by their element type, so int[] and arrays of this assembly's
                // types pass.
                return IsAllowed(type.GetElementType());
            }
            // A generic type passes only when every type argument passes and its open definition,
            // checked below, passes too. For example, Dictionary<string, int> passes through the
            // Dictionary`2 name.
            if (type.IsGenericType)
            {
                foreach (Type arg in type.GetGenericArguments())
                {
                    if (!IsAllowed(arg))
                    {
                        return false;
                    }
                }
                type = type.GetGenericTypeDefinition();
            }
            // Delegate types are refused before the assembly check, so even delegates declared in
            // this assembly do not pass.
            if (typeof(Delegate).IsAssignableFrom(type))
            {
                return false;
            }
            // Any other type declared in the same assembly as EncodeTool is accepted.
            if (type.Assembly == typeof(EncodeTool).Assembly)
            {
                return true;
            }
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid))
            {
                return true;
            }
            // Open generic definitions are matched by full name here. The comparer types are
            // listed because Dictionary serializes its comparer along with its entries.
            string name = type.FullName;
            return name == "System.Collections.Generic.List`1"
                || name == "System.Collections.Generic.Dictionary`2"
                || name == "System.Collections.Generic.KeyValuePair`2"
                || name == "System.Collections.Generic.GenericEqualityComparer`1"
                || name == "System.Collections.Generic.ObjectEqualityComparer`1"
                || name == "System.Collections.Generic.EnumEqualityComparer`1";
        }
    }

    /// <summary>
    /// Google的序列化方法--需要注意的是Protobuf只支持类属性的序列化 
    /// </summary>
    /// <param name="value">对象</param>
    public static byte[] PBSerialize(object value)
    {
        //实例化一个内存流的对象，用于存储序列化之后的数据
        byte[] result = null;
        using (MemoryStream ms = new MemoryStream())
        {
            // A null value writes nothing, so the method returns an empty array instead of
            // throwing; otherwise the whole stream is rewound and copied into an array of its
            // length.
            if (value != null)
            {
                //把我们需要序列化的对象通过ms，转化成可存储数据的对象
                RuntimeTypeModel.Default.Serialize(ms, value);
            }

            //系列化成功之后，返回数据
            ms.Position = 0;
            //ms中的属性Length表示数据的长度
            int length = (int)ms.Length;
            //实例化对象长度为Length的数组对象
            result = new byte[length];
            //把ms流中的数据写入到result中
            ms.Read(result, 0, length);
        }
        //把系列化好的数据返回
        return result;
    }

    /// <summary>
    /// Google的反序列化方法
    /// </summary>
    /// <param name="valueBytes">字节数据</param>
    public static T PBDSerialize<T>(byte[] valueBytes)
    {
        object result = null;

        //把需要反序列化的数据转化成内存流
        using (MemoryStream ms = new MemoryStream(valueBytes))
        {
            // T is a protobuf contract type such as Friend.Friend, read from the whole byte array.
            result = Serializer.Deserialize<T>(ms);
        }
        //返回反序列化之后的对象
        return (T)result;
    }
    /// <summary>
    /// Google的反序列化方法
    /// </summary>
    /// <param name="valueBytes">字节数据</param>
    /// <param name="type">目标类型</param>
    public static object PBDSerialize(byte[] valueBytes, Type type)
    {
        object result = null;

        //把需要反序列化的数据转化成内存流
        using (MemoryStream ms = new MemoryStream(valueBytes))
        {
            // Passing null as the existing value makes protobuf-net build a new instance of the
            // given type; this overload serves callers that know the type only at run time.
            result = RuntimeTypeModel.Default.Deserialize(ms, null, type);
        }
        //返回反序列化之后的对象
        return result;
    }


    /// <summary>
    /// 把消息类序列化为字节流
    /// </summary>
    /// <param name="msg">消息</param>
    public static byte[] EncodeMsg(SocketMsg msg)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter bw = new BinaryWriter(ms);
            // Layout: OpCode as 4 little-endian bytes, SubCode as 4 more, then the protobuf bytes
            // of Value with no length of their own, so a reader takes everything after byte 8 as
            // the value. A null Value leaves an 8-byte message.
            bw.Write(msg.OpCode);
            bw.Write(msg.SubCode);
            if (msg.Value != null)
            {
                byte[] valueBytes = PBSerialize(msg.Value);
                bw.Write(valueBytes);
            }
            //生成字节数组
            byte[] bytes = new byte[ms.Length];
            //用我们已经计算好的数组长度，写入字节
            Buffer.BlockCopy(ms.GetBuffer(), 0, bytes, 0, (int)ms.Length);
            bw.Close();
            ms.Close();
            return bytes;
        }
    }

    /// <summary>
    /// Json解析
    /// </summary>
    /// <typeparam name="T">目标类型</typeparam>
    /// <param name="json">json字符串</param>
    public static T JsonToObject<T>(string json)
    {
        // The exporter writes floats as doubles and the importer turns JSON doubles into float
        // members. Both are registered in LitJson's global tables on every call, before the
        // mapping runs.
        JsonMapper.RegisterExporter<float>((obj, writer) => writer.Write(Convert.ToDouble(obj)));
        JsonMapper.RegisterImporter<double, float>(Convert.ToSingle);

        return JsonMapper.ToObject<T>(json);
    }


}
