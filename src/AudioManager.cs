/*
 * Plays one-shot sound effects through its own AudioSource and drives music through the main
 * camera's AudioSource, found via CameraManager. Awake publishes the instance as the static
 * Manager, so the static helpers work only after this object has woken. The effect helpers skip
 * silently when Manager is null, and most also skip when their clip is null.
 */
using UnityEngine;

/// <summary>
/// Unity adds an AudioSource if missing, so GetComponent in Awake finds one.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AudioManager : MonoBehaviour {
	
	public static AudioManager Manager;
	private AudioSource m_AudioSource;
		
	public AudioClip MoneyChing, Powerup, Sparkle, Stamp;
	public AudioClip[] MaleDeath, FemaleDeath;
	public AudioClip DoorsSmashOpen, MechanicalSmash, Splat;
	public AudioClip MenuForward, MenuBack, MenuBongoTry, FacebookOpen, ShopUpgrade, MenuAchievement, MenuMultiplierPower;
	public AudioClip[] GranJump;
	public AudioClip FootballKick, GranSlide, GranCackle, GranTripSplat;
	public AudioClip MetalSmash, BlimpSmash, ClothesLineSmash;
	
	public AudioClip MainMusic, AmbientNoise;
	
	void Awake(){
       Manager = this;
       // Fetched in Awake, so another object's Start can already play a sound.
       m_AudioSource = GetComponent<AudioSource>();
	}
    
    /// <summary>
    /// PlayOneShot lets effects overlap without replacing the source's clip. Volume is read on
    /// every call, so an option change applies from the next sound.
    /// </summary>
    public void PlaySound(AudioClip clip)
    {
    	if (clip != null) {
			m_AudioSource.PlayOneShot(clip, GameData.OptionSoundVolume);
    	}
    }
    
    public static void PlayMenuForward()
    {
    	if (Manager != null && Manager.MenuForward != null) {
			Manager.PlaySound(Manager.MenuForward);
    	}
    }
    
    public static void PlayMenuBack()
    {
    	if (Manager != null && Manager.MenuBack != null) {
			Manager.PlaySound(Manager.MenuBack);
    	}
    }
    
   	public static void PlayShopUpgrade()
    {
    	if (Manager != null && Manager.ShopUpgrade != null) {
			Manager.PlaySound(Manager.ShopUpgrade);
    	}
    }
    
    public static void PlayFacebookPopupOpen()
    {
    	if (Manager != null && Manager.FacebookOpen != null) {
			Manager.PlaySound(Manager.FacebookOpen);
    	}
    }
    
    /// <summary>
    /// Integer Random.Range excludes its upper bound, so the index runs from 0 to Length - 1; three
    /// clips give 0, 1 or 2. Only Manager is null-checked here.
    /// </summary>
    public static void PlayJump()
    {
    	if (Manager != null) {
    		Manager.PlaySound(Manager.GranJump[Random.Range (0, Manager.GranJump.Length)]);
    	}
    }
    
    public static void PlayMaleDeath()
    {
    	if (Manager != null) {
    		Manager.PlaySound(Manager.MaleDeath[Random.Range (0, Manager.MaleDeath.Length)]);
    	}
    }
    
    public static void PlayFemaleDeath()
    {
    	if (Manager != null) {
    		Manager.PlaySound(Manager.FemaleDeath[Random.Range (0, Manager.FemaleDeath.Length)]);
    	}
    }
    
    /// <summary>
    /// Restarts playback only when a different clip is set, so repeated calls leave music that is
    /// already running uninterrupted.
    /// </summary>
    public static void PlayMainMusic()
    {
    	if (CameraManager.Instance.MainCamera.audio.clip != Manager.MainMusic) {
    		CameraManager.Instance.MainCamera.audio.clip = Manager.MainMusic;
    		CameraManager.Instance.MainCamera.audio.Play();
    	}
    }
    
    /// <summary>
    /// Always reassigns the clip and restarts, even if the ambient clip is already playing.
    /// </summary>
    public static void PlayAmbientStreet()
    {
		CameraManager.Instance.MainCamera.audio.clip = Manager.AmbientNoise;
		CameraManager.Instance.MainCamera.audio.Play();
    }
    
    /// <summary>
    /// These act only on the camera's music source; one-shot effects on this object's AudioSource
    /// are not paused or stopped.
    /// </summary>
    public static void PauseAllAudio()
    {
    	CameraManager.Instance.MainCamera.audio.Pause();
    }
    
    public static void ResumeAllAudio()
    {
    	CameraManager.Instance.MainCamera.audio.Play();
    }
    
    public static void StopAllAudio() {
    	CameraManager.Instance.MainCamera.audio.Stop();
    }
}
