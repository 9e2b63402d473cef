/*
 * Saves and restores, by name, the sprites of the Image components on this object. Save records
 * each sprite name and clears the sprite. Start reloads the sprites through AtlasResManager when
 * the stored list matches the Images, and ExecuteInEditMode lets Start run in the editor too.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

[ExecuteInEditMode]
public class UIPanelInfoNew : MonoBehaviour
{
    /// <summary>
    /// Names are kept in the order of GetComponents&lt;Image&gt;; an Image without a sprite is
    /// stored as an empty string.
    /// </summary>
    public List<string> spriteNameList = new List<string>();
    public void Save()
    {
        spriteNameList.Clear();
        GetImage(transform, ref spriteNameList);
    }
    private void GetImage(Transform tran, ref List<string> list)
    {
        var temp = gameObject.GetComponents<Image>();
        for (int i = 0; i < temp.Length; i++)
        {
            var name = temp[i].sprite == null ? string.Empty : temp[i].sprite.name;
            spriteNameList.Add(name);
            Debug.Log("sprite name=" + spriteNameList[i]);
            // After the sprite is cleared, the stored name is the only reference left to restore
            // from.
            temp[i].sprite = null;
        }
    }
    void Start()
    {
        var temp = gameObject.GetComponents<Image>();
        if (temp.Length > 0)
        {
            for (int i = 0; i < temp.Length; i++)
            {
                // Sprites are restored only when the counts match, so no name is applied to the
                // wrong Image.
                if (spriteNameList.Count == temp.Length)
                    temp[i].sprite = GetSpriteByName(spriteNameList[i]);
            }
        }
    }
    private void ShowSprite(Transform tran)
    {

    }
    private Sprite GetSpriteByName(string strName)
    {
        Sprite msprite = null;
        // Returns whatever the callback has set by the time GetSpriteByName returns, or null if
        // the callback has not run.
        AtlasResManager.Inst.GetSpriteByName(strName, delegate (Sprite sprites) { msprite = sprites; });
        return msprite;
    }
}
