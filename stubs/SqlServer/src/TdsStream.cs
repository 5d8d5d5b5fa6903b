// Stand-in for Microsoft SQL Server: the TDS packet layer (reads client messages, writes server packets).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

namespace SqlServerStandIn
{
    /// <summary>One client message: the packet type and the joined payload of its packets.</summary>
    public sealed class TdsMessage
    {
        public byte Type;
        public byte Status;
        public byte[] Data;
    }

    public static class PacketType
    {
        public const byte SqlBatch = 1;
        public const byte Rpc = 3;
        public const byte TabularResult = 4;
        public const byte Attention = 6;
        public const byte TransactionManager = 14;
        public const byte Login7 = 16;
        public const byte PreLogin = 18;
    }

    public sealed class TdsStream
    {
        private readonly Stream _stream;
        public int PacketSize = 4096;

        public TdsStream(NetworkStream stream)
        {
            _stream = stream;
        }

        private bool ReadExact(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = _stream.Read(buffer, read, count - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        /// <summary>Reads packets until one has the end-of-message bit; null when the client has gone.</summary>
        public TdsMessage ReadMessage()
        {
            var header = new byte[8];
            var data = new MemoryStream();
            byte type = 0, status = 0;
            bool first = true;
            while (true)
            {
                if (!ReadExact(header, 8)) return null;
                int length = (header[2] << 8) | header[3];
                if (length < 8) return null;
                var body = new byte[length - 8];
                if (!ReadExact(body, body.Length)) return null;
                if (first)
                {
                    type = header[0];
                    status = header[1];
                    first = false;
                }
                data.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) break;
            }
            return new TdsMessage { Type = type, Status = status, Data = data.ToArray() };
        }

        /// <summary>Sends a whole response, cut into packets of the negotiated size.</summary>
        public void WriteMessage(byte type, byte[] payload)
        {
            int max = PacketSize - 8;
            int offset = 0;
            byte packetId = 1;
            var output = new MemoryStream();
            do
            {
                int chunk = Math.Min(max, payload.Length - offset);
                bool last = offset + chunk >= payload.Length;
                int length = chunk + 8;
                output.WriteByte(type);
                output.WriteByte((byte)(last ? 0x01 : 0x00));
                output.WriteByte((byte)(length >> 8));
                output.WriteByte((byte)length);
                output.WriteByte(0);
                // The session id in the header is fixed here, whereas SQL Server puts each
                // session's own id in these two bytes.
                output.WriteByte(0x33); // spid
                output.WriteByte(packetId++);
                output.WriteByte(0);
                output.Write(payload, offset, chunk);
                offset += chunk;
            } while (offset < payload.Length);
            var bytes = output.ToArray();
            _stream.Write(bytes, 0, bytes.Length);
            _stream.Flush();
        }
    }
}
