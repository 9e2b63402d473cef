using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on the Texture2D/AtlasMaker prefab and lists the sprites of the packed atlases, so a sprite
/// can be found by name.
/// </summary>
public class AtlasMap : MonoBehaviour
{
    public List<Sprite> m_sprites = new List<Sprite>();

    // 找不到时返回 null
    public Sprite GetSpriteByName(string name)
    {
        // With an empty sprite list the sprite is loaded by name from Texture2D instead.
        if (m_sprites.Count == 0)
            return Resources.Load<Sprite>("Texture2D/" + name);
        for (int i = 0; i < m_sprites.Count; i++)
        {
            if (m_sprites[i] != null && m_sprites[i].name == name)
                return m_sprites[i];
        }
        return null;
    }
}
