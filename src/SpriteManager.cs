/*
 * Loads the icon SpriteAtlas from Resources once, when the singleton is first created, and returns
 * sprites from it by name.
 */
using UnityEngine;
using UnityEngine.U2D;

public class SpriteManager : Singleton<SpriteManager>
{
    private SpriteAtlas m_SkinAtlas;
    private SpriteAtlas m_IconAtlas;


    public SpriteManager()
    {
        m_IconAtlas = Resources.Load<SpriteAtlas>("Atlas/Atlas");
    }

    public Sprite GetIcon(string name)
    {
        return m_IconAtlas.GetSprite(name);
    }
}
