using UnityEngine;

public class JsonDataResource : Resource
{
    public JsonDataResource( ref ResInfo res )
        :base( ref res )
    {

    }
    public override bool SetResource(ref WWW www)
    {
        base.SetResource(ref www);
        // The TextAsset named strName supplies the bytes and the text; IsLoad stays false until
        // they are non-empty.
        TextAsset textAsset = m_assertBundle.LoadAsset<TextAsset>(m_resInfo.strName);
        m_byte = textAsset.bytes;

        wwwText = textAsset.text;
        return true;
    }

    public override bool IsLoad()
    {
        if (m_byte == null || m_byte.Length <= 0)
        {
            return false;
        }
        return true;
    }
}
