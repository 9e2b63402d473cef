using System;

/// <summary>
/// Reader for the masked bundle bytes that PrefabsManager.LoadSource hands over.
/// Decoding is not implemented, so this class only compiles: Read refuses with an exception.
/// Nothing calls LoadSource.
/// </summary>
public class EvnonorStream
{
    public EvnonorStream(byte[] data)
    {
    }

    public void Read(ref byte[] data)
    {
        throw new NotSupportedException("EvnonorStream: decoding masked bundles is not part of this port");
    }
}
