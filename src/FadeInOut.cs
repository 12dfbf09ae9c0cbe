using UnityEngine;

/// <summary>
/// Each time the object is switched on, its sprite fades in, holds, fades out, and the object
/// switches itself off again.
/// </summary>
public class FadeInOut : MonoBehaviour
{
	public UISprite fadeSprite;
	public float fadeInTime = 0.25f;
	public float holdTime = 0.5f;
	public float fadeOutTime = 0.75f;

	private float m_Elapsed;

	void OnEnable()
	{
		m_Elapsed = 0.0f;
		SetAlpha(0.0f);
	}

	void Update()
	{
		m_Elapsed += Time.deltaTime;

		if (m_Elapsed < fadeInTime)
		{
			SetAlpha(m_Elapsed / fadeInTime);
		}
		else if (m_Elapsed < fadeInTime + holdTime)
		{
			SetAlpha(1.0f);
		}
		else if (m_Elapsed < fadeInTime + holdTime + fadeOutTime)
		{
			SetAlpha(1.0f - (m_Elapsed - fadeInTime - holdTime) / fadeOutTime);
		}
		else
		{
			SetAlpha(0.0f);
			gameObject.SetActive(false);
		}
	}

	void SetAlpha(float alpha)
	{
		if (fadeSprite != null)
		{
			fadeSprite.alpha = alpha;
		}
	}
}
