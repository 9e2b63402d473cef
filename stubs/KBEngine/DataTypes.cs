// Stand-in for the KBEngine client plugin: DATATYPE_BASE and the built-in data types that
// EntityDef.initDataTypes creates. Each reads and writes one value in the MemoryStream layout;
// addToStream converts the given value to the type's width (Convert.ToXxx).
namespace KBEngine
{
    using System;
    using System.Globalization;

    public class DATATYPE_BASE
    {
        public virtual void bind() { }
        public virtual object createFromStream(MemoryStream stream) { return null; }
        public virtual void addToStream(Bundle stream, object v) { }
    }

    public class DATATYPE_INT8 : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readInt8(); }
        public override void addToStream(Bundle stream, object v) { stream.writeInt8(Convert.ToSByte(v, CultureInfo.InvariantCulture)); }
    }

    public class DATATYPE_INT16 : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readInt16(); }
        public override void addToStream(Bundle stream, object v) { stream.writeInt16(Convert.ToInt16(v, CultureInfo.InvariantCulture)); }
    }

    public class DATATYPE_INT32 : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readInt32(); }
        public override void addToStream(Bundle stream, object v) { stream.writeInt32(Convert.ToInt32(v, CultureInfo.InvariantCulture)); }
    }

    public class DATATYPE_INT64 : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readInt64(); }
        public override void addToStream(Bundle stream, object v) { stream.writeInt64(Convert.ToInt64(v, CultureInfo.InvariantCulture)); }
    }

    public class DATATYPE_UINT8 : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readUint8(); }
        public override void addToStream(Bundle stream, object v) { stream.writeUint8(Convert.ToByte(v, CultureInfo.InvariantCulture)); }
    }

    public class DATATYPE_UINT16 : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readUint16(); }
        public override void addToStream(Bundle stream, object v) { stream.writeUint16(Convert.ToUInt16(v, CultureInfo.InvariantCulture)); }
    }

    public class DATATYPE_UINT32 : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readUint32(); }
        public override void addToStream(Bundle stream, object v) { stream.writeUint32(Convert.ToUInt32(v, CultureInfo.InvariantCulture)); }
    }

    public class DATATYPE_UINT64 : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readUint64(); }
        public override void addToStream(Bundle stream, object v) { stream.writeUint64(Convert.ToUInt64(v, CultureInfo.InvariantCulture)); }
    }

    public class DATATYPE_FLOAT : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readFloat(); }
        public override void addToStream(Bundle stream, object v) { stream.writeFloat(Convert.ToSingle(v, CultureInfo.InvariantCulture)); }
    }

    public class DATATYPE_DOUBLE : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readDouble(); }
        public override void addToStream(Bundle stream, object v) { stream.writeDouble(Convert.ToDouble(v, CultureInfo.InvariantCulture)); }
    }

    public class DATATYPE_STRING : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readString(); }
        public override void addToStream(Bundle stream, object v) { stream.writeString(Convert.ToString(v, CultureInfo.InvariantCulture)); }
    }

    public class DATATYPE_UNICODE : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readUnicode(); }
        public override void addToStream(Bundle stream, object v) { stream.writeUnicode(Convert.ToString(v, CultureInfo.InvariantCulture)); }
    }

    /// <summary>Two floats, given and returned as float[2].</summary>
    public class DATATYPE_VECTOR2 : DATATYPE_BASE
    {
        /// <summary>
        /// The plugin's Vector2 and Vector4 types read and write UnityEngine.Vector2 and
        /// UnityEngine.Vector4 values. This stub uses float arrays instead, and addToStream writes
        /// every float in the array without checking its length, so an array of the wrong size
        /// changes the byte count.
        /// </summary>
        public override object createFromStream(MemoryStream stream) { return new float[] { stream.readFloat(), stream.readFloat() }; }
        public override void addToStream(Bundle stream, object v) { foreach (float f in (float[])v) stream.writeFloat(f); }
    }

    public class DATATYPE_VECTOR3 : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readVector3(); }
        public override void addToStream(Bundle stream, object v) { stream.writeVector3((UnityEngine.Vector3)v); }
    }

    /// <summary>Four floats, given and returned as float[4].</summary>
    public class DATATYPE_VECTOR4 : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return new float[] { stream.readFloat(), stream.readFloat(), stream.readFloat(), stream.readFloat() }; }
        public override void addToStream(Bundle stream, object v) { foreach (float f in (float[])v) stream.writeFloat(f); }
    }

    public class DATATYPE_BLOB : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readBlob(); }
        public override void addToStream(Bundle stream, object v) { stream.writeBlob((byte[])v); }
    }

    /// <summary>A pickled Python object on the real server; here opaque bytes like BLOB.</summary>
    public class DATATYPE_PYTHON : DATATYPE_BLOB { }

    /// <summary>An entity call value; here opaque bytes like BLOB.</summary>
    public class DATATYPE_ENTITYCALL : DATATYPE_BLOB { }
}
