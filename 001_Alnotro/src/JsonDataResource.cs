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
        // The TextAsset named strName supplies the bytes; IsLoad stays false until they are
        // non-empty.
        m_byte = m_assertBundle.LoadAsset<TextAsset>(m_resInfo.strName).bytes;

        wwwText = www.text;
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
