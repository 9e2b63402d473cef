// Stand-in for the KBEngine client plugin: Bundle, one outgoing message. Its body is a uint16
// message id followed by the payload (the same byte layout MemoryStream reads); on the wire each
// message travels as a frame: a uint32 little-endian body length, then the body. This framing and
// the message ids in Messages are the project's own, not the real KBEngine protocol.
namespace KBEngine
{
    using System;

    public class Bundle
    {
        public MemoryStream stream = new MemoryStream();

        public Bundle() { }

        public void newMessage(ushort msgID)
        {
            stream = new MemoryStream();
            stream.writeUint16(msgID);
        }

        /// <summary>The frame to send: length prefix and body.</summary>
        public byte[] getFrame()
        {
            byte[] body = stream.getbuffer();
            byte[] frame = new byte[4 + body.Length];
            BitConverter.GetBytes((uint)body.Length).CopyTo(frame, 0);
            body.CopyTo(frame, 4);
            return frame;
        }

        /// <summary>Reads one frame body from s; null when the connection is closed.</summary>
        public static byte[] readFrame(System.IO.Stream s)
        {
            byte[] head = readExactly(s, 4);
            if (head == null)
                return null;
            return readExactly(s, (int)BitConverter.ToUInt32(head, 0));
        }

        static byte[] readExactly(System.IO.Stream s, int n)
        {
            byte[] b = new byte[n];
            int got = 0;
            while (got < n)
            {
                int r = s.Read(b, got, n - got);
                if (r <= 0)
                    return null;
                got += r;
            }
            return b;
        }

        public void writeInt8(sbyte v) { stream.writeInt8(v); }
        public void writeInt16(short v) { stream.writeInt16(v); }
        public void writeInt32(int v) { stream.writeInt32(v); }
        public void writeInt64(long v) { stream.writeInt64(v); }
        public void writeUint8(byte v) { stream.writeUint8(v); }
        public void writeUint16(ushort v) { stream.writeUint16(v); }
        public void writeUint32(uint v) { stream.writeUint32(v); }
        public void writeUint64(ulong v) { stream.writeUint64(v); }
        public void writeFloat(float v) { stream.writeFloat(v); }
        public void writeDouble(double v) { stream.writeDouble(v); }
        public void writeString(string v) { stream.writeString(v); }
        public void writeUnicode(string v) { stream.writeUnicode(v); }
        public void writeBlob(byte[] v) { stream.writeBlob(v); }
        public void writeVector3(UnityEngine.Vector3 v) { stream.writeVector3(v); }
    }

    /// <summary>
    /// Message ids of the stand-in link (first uint16 of a frame body) and their payloads.
    /// </summary>
    public static class Messages
    {
        // client -> server
        public const ushort Login = 1;            // account UNICODE, password UNICODE, datas BLOB, client version UNICODE, script version UNICODE
        public const ushort CreateAccount = 2;    // account UNICODE, password UNICODE, datas BLOB
        public const ushort Relogin = 3;          // account UNICODE, entity_uuid UINT64, entity id INT32
        public const ushort BaseCall = 4;         // entity id INT32, component UINT16, methodUtype UINT16, args
        public const ushort CellCall = 5;         // as BaseCall
        // server -> client
        public const ushort ErrorTable = 101;     // count UINT16, then id UINT16, name UNICODE, descr UNICODE
        public const ushort LoginFailed = 102;    // code UINT16, serverdatas BLOB
        public const ushort CreateAccountResult = 103; // code UINT16, datas BLOB
        public const ushort CreatedProxy = 104;   // entity_uuid UINT64, entity id INT32, className UNICODE, property stream
        public const ushort UpdatePropertys = 105; // entity id INT32, property stream (as onUpdatePropertys reads)
        public const ushort RemoteMethodCall = 106; // entity id INT32, method stream (as onRemoteMethodCall reads)
        public const ushort Kicked = 107;         // code UINT16
        public const ushort ReloginResult = 108;  // code UINT16 (0: the entity is bound to this connection again)
        public const ushort VersionNotMatch = 109;       // server version UNICODE
        public const ushort ScriptVersionNotMatch = 110; // server script version UNICODE
    }
}
