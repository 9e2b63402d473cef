// Stand-in for the KBEngine client plugin: MemoryStream, the byte buffer entity data is read
// from (and written to). Little-endian numbers; STRING, UNICODE and BLOB are a uint32 byte
// count followed by the bytes (UTF-8 for the strings); VECTOR3 is 3 floats.
namespace KBEngine
{
    using System;
    using System.Text;

    public class MemoryStream
    {
        byte[] datas = new byte[64];
        public int rpos = 0;
        public int wpos = 0;

        public MemoryStream() { }

        public MemoryStream(byte[] bytes, int offset, int count)
        {
            datas = new byte[Math.Max(count, 1)];
            Array.Copy(bytes, offset, datas, 0, count);
            wpos = count;
        }

        /// <summary>Bytes not read yet.</summary>
        public int length() { return wpos - rpos; }

        public byte[] getbuffer()
        {
            byte[] r = new byte[length()];
            Array.Copy(datas, rpos, r, 0, r.Length);
            return r;
        }

        byte[] take(int n)
        {
            if (rpos + n > wpos)
                throw new IndexOutOfRangeException("MemoryStream: read past end (" + n + " bytes wanted, " + length() + " left)");
            byte[] r = new byte[n];
            Array.Copy(datas, rpos, r, 0, n);
            rpos += n;
            return r;
        }

        void put(byte[] b)
        {
            if (wpos + b.Length > datas.Length)
                Array.Resize(ref datas, Math.Max(datas.Length * 2, wpos + b.Length));
            Array.Copy(b, 0, datas, wpos, b.Length);
            wpos += b.Length;
        }

        public sbyte readInt8() { return (sbyte)take(1)[0]; }
        public short readInt16() { return BitConverter.ToInt16(take(2), 0); }
        public int readInt32() { return BitConverter.ToInt32(take(4), 0); }
        public long readInt64() { return BitConverter.ToInt64(take(8), 0); }
        public byte readUint8() { return take(1)[0]; }
        public ushort readUint16() { return BitConverter.ToUInt16(take(2), 0); }
        public uint readUint32() { return BitConverter.ToUInt32(take(4), 0); }
        public ulong readUint64() { return BitConverter.ToUInt64(take(8), 0); }
        public float readFloat() { return BitConverter.ToSingle(take(4), 0); }
        public double readDouble() { return BitConverter.ToDouble(take(8), 0); }
        public byte[] readBlob() { return take((int)readUint32()); }
        /// <summary>
        /// Reads a uint32 length and then that many UTF-8 bytes, the same as readUnicode. The
        /// plugin's MemoryStream instead reads a STRING as the bytes up to a terminating zero byte.
        /// </summary>
        public string readString() { return Encoding.UTF8.GetString(readBlob()); }
        public string readUnicode() { return Encoding.UTF8.GetString(readBlob()); }
        public UnityEngine.Vector3 readVector3() { float x = readFloat(); float y = readFloat(); float z = readFloat(); return new UnityEngine.Vector3(x, y, z); }

        public void writeInt8(sbyte v) { put(new byte[] { (byte)v }); }
        public void writeInt16(short v) { put(BitConverter.GetBytes(v)); }
        public void writeInt32(int v) { put(BitConverter.GetBytes(v)); }
        public void writeInt64(long v) { put(BitConverter.GetBytes(v)); }
        public void writeUint8(byte v) { put(new byte[] { v }); }
        public void writeUint16(ushort v) { put(BitConverter.GetBytes(v)); }
        public void writeUint32(uint v) { put(BitConverter.GetBytes(v)); }
        public void writeUint64(ulong v) { put(BitConverter.GetBytes(v)); }
        public void writeFloat(float v) { put(BitConverter.GetBytes(v)); }
        public void writeDouble(double v) { put(BitConverter.GetBytes(v)); }
        public void writeBlob(byte[] v) { v = v ?? new byte[0]; writeUint32((uint)v.Length); put(v); }
        /// <summary>
        /// Writes a uint32 byte count before the UTF-8 bytes, whereas the plugin writes a STRING as
        /// its bytes followed by a zero byte.
        /// </summary>
        public void writeString(string v) { writeBlob(Encoding.UTF8.GetBytes(v ?? "")); }
        public void writeUnicode(string v) { writeBlob(Encoding.UTF8.GetBytes(v ?? "")); }
        public void writeVector3(UnityEngine.Vector3 v) { writeFloat(v.x); writeFloat(v.y); writeFloat(v.z); }
    }
}
