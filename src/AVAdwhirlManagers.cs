/*
 * Defines the abstract banner advert manager that platform variants subclass, reached through a
 * lazily created singleton, plus an editor variant that draws a red rectangle in place of an
 * advert. On first access, Instance creates a new GameObject carrying an AVAdwhirlManagerAndroid,
 * so the editor variant is never chosen there. Subclasses must keep m_ShowingAdvert in step with
 * what they display, since IsAdvertShowing only reads it.
 */
using UnityEngine;
public abstract class AVAdwhirlManager : MonoBehaviour {
	protected bool m_ShowingAdvert;
	public static AVAdwhirlManager Instance {
		get{
			// m_Instance is public, so a manager assigned to it elsewhere is returned instead of a
			// new one.
			if (m_Instance == null) {
				GameObject go = new GameObject();
				m_Instance = go.AddComponent<AVAdwhirlManagerAndroid>();
				m_Instance.gameObject.name = "AVAdwhirlManager";
			}
			return m_Instance;
		}
	}
	public static AVAdwhirlManager m_Instance;
	public enum BannerAdSlot {
		MainMenu,
		LevelEnd,
		MissionsMenu
	}
	public bool IsAdvertShowing() {
		return this.m_ShowingAdvert;
	}	
	public abstract void OnStart();
	public abstract void ShowAdvertAtBase(BannerAdSlot slot);
	public abstract void ShowAdvertAtTop(BannerAdSlot slot);
	public abstract void HideAdvert();
	public abstract int GetAdvertHeight();
}

// Provides a simple red box placeholder and no functionality.
public class AVAdwhirlManagerEditor : AVAdwhirlManager {
	
	private const int AdHeight = 90;
	private Texture2D m_RedTexture;
	private GUIStyle m_TextStyle;
	
	private Rect m_DrawRect;
	
	public override void ShowAdvertAtBase(BannerAdSlot slot) {
		m_ShowingAdvert = true;
		// GUI y grows downward, so on a 1080-pixel-high screen the rectangle starts at y 990 and
		// fills the width for 90 pixels.
		m_DrawRect = new Rect(0f, Screen.height - AdHeight, Screen.width, AdHeight);
		if (m_RedTexture == null) {
			Construct();
		}
	}
	public override void ShowAdvertAtTop(BannerAdSlot slot) {
		m_ShowingAdvert = true;
		m_DrawRect = new Rect(0f, 0f, Screen.width, AdHeight);
		if (m_RedTexture == null) {
			Construct();
		}
	}
	public override void HideAdvert() {
		m_ShowingAdvert = false;
	}
	private void Construct() {
		m_RedTexture = new Texture2D(1,1);
		m_RedTexture.SetPixel(1, 1, Color.red);
		m_RedTexture.Apply();
	}
	void OnGUI() {
		// OnGUI runs on every GUI event, so the rectangle stays drawn at its show-time position
		// until HideAdvert clears the flag.
		if (m_ShowingAdvert) {
			GUI.DrawTexture(m_DrawRect, m_RedTexture);
		}
	}
	public override int GetAdvertHeight ()
	{
		return AdHeight;
	}
	public override void OnStart() {
	
	}
}
