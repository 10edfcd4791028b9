using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace IDComponent.TCP
{
    /// <summary>
    /// The wire form of a <see cref="TCPMessage"/> on the local channel. Each message is one
    /// frame: a 4-byte little-endian length, then that many bytes of UTF-8 JSON. The JSON is the
    /// message's public properties with its type name in "$type" (for example
    /// "IDComponent.TCP.TCPCommand, IDComponent"); values typed object carry their own "$type".
    /// </summary>
    internal static class MessageSerializer
    {
        /// <summary>Frames larger than this are refused as garbage.</summary>
        private const int MaxFrameLength = 64 * 1024 * 1024;

        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            ContractResolver = new MessageContractResolver()
        };

        /// <summary>Writes one message as a frame.</summary>
        public static void Write(Stream stream, TCPMessage message)
        {
            byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(message, typeof(TCPMessage), Settings));
            byte[] frame = new byte[4 + body.Length];
            BitConverter.GetBytes(body.Length).CopyTo(frame, 0);
            body.CopyTo(frame, 4);
            stream.Write(frame, 0, frame.Length);
            stream.Flush();
        }

        /// <summary>Reads one frame; null when the other side closed the connection.</summary>
        public static TCPMessage Read(Stream stream)
        {
            byte[] header = ReadExactly(stream, 4);
            if (header == null)
            {
                return null;
            }
            int length = BitConverter.ToInt32(header, 0);
            if (length < 0 || length > MaxFrameLength)
            {
                throw new IOException("Bad frame length " + length);
            }
            byte[] body = ReadExactly(stream, length);
            if (body == null)
            {
                return null;
            }
            return JsonConvert.DeserializeObject<TCPMessage>(Encoding.UTF8.GetString(body), Settings);
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int offset = 0;
            while (offset < count)
            {
                int read = stream.Read(buffer, offset, count - offset);
                if (read <= 0)
                {
                    return null;
                }
                offset += read;
            }
            return buffer;
        }

        /// <summary>
        /// Builds the messages without running their constructors, so that every type is read
        /// back with the values that were sent, whatever constructor it has.
        /// </summary>
        private class MessageContractResolver : DefaultContractResolver
        {
            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract contract = base.CreateObjectContract(objectType);
                if (!objectType.IsValueType && objectType.GetConstructor(Type.EmptyTypes) == null)
                {
                    contract.DefaultCreator = () => FormatterServices.GetUninitializedObject(objectType);
                    contract.DefaultCreatorNonPublic = false;
                }
                return contract;
            }
        }
    }
}
