/*
 * Loads a texture from Resources on first access through Texture and can unload it. At quality
 * level 0 a -sd variant is tried first, and finding it sets SizeMultiplier to 2.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SmartTexture2D
{
    const string SDSuffix = "-sd";

    private Texture2D m_BaseTex;

    public string m_TexturePath;

    public float SizeMultiplier = 1;

    private static int m_LoadedTextures;

    public SmartTexture2D()
    {
    }

    public SmartTexture2D(string texturePath)
    {
        m_TexturePath = texturePath;
    }

    public Texture2D Texture
    {
        get
        {
            if (m_BaseTex == null)
            {
                LoadTexture();
            }

            return m_BaseTex;
        }
    }

    public void LoadTexture()
    {
        Texture2D tex = null;

        if (QualitySettings.GetQualityLevel() == 0)
        {
            tex = Resources.Load(m_TexturePath + SDSuffix, typeof(Texture2D)) as Texture2D;
        }

        // A miss on the SD attempt, or any other quality level, uses the full path; a failed load
        // leaves the texture null, so the next access tries again.
        if (tex == null)
        {
            tex = Resources.Load(m_TexturePath, typeof(Texture2D)) as Texture2D;
        }
        else
        {
            SizeMultiplier = 2;
        }

        m_BaseTex = tex;

        m_LoadedTextures++;
    }

    /// <summary>
    /// Clears the reference after unloading so Texture reloads it on next use.
    /// </summary>
    public void Unload()
    {
        if (m_BaseTex != null)
        {
            m_LoadedTextures--;
            Resources.UnloadAsset(m_BaseTex);
            m_BaseTex = null;
        }
    }
}
