/*
 * A serializable set of tutorial prompt controls, their textures, four arrow controls and a shared
 * alpha value.
 */
using UnityEngine;

[System.Serializable]
public class GranRunTutorialScreen
{
    public GUITextureControl ControlChavBashTexture;
    public GUITextureControl ControlJumpTexture;
    public GUITextureControl ControlSlideTexture;
    public GUITextureControl ControlCornerTexture;
    public GUITextureControl ControlTiltTexture;
    public GUITextureControl ControlMultiplierTexture;

    public Texture2D ChavBashTex;
    public Texture2D JumpTex;
    public Texture2D SlideTex;
    public Texture2D CornerTex;
    public Texture2D TiltTex;
    public Texture2D MultiplierTex;

    /// <summary>
    /// Defaults to 1; this class never changes it.
    /// </summary>
    public float TutorialAlpha = 1f;

    public GUITextureControl ControlUpArrow;
    public GUITextureControl ControlDownArrow;
    public GUITextureControl ControlLeftArrow;
    public GUITextureControl ControlRightArrow;

    public Texture2D TexUpArrow;
    public Texture2D TexDownArrow;
    public Texture2D TexLeftArrow;
    public Texture2D TexRightArrow;
}
