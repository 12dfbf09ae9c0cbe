using UnityEngine;

/// <summary>
/// Base for the per-platform "rate this game" prompts. Asking once counts as rated.
/// </summary>
public class AVRatingsManager : MonoBehaviour
{
	private static AVRatingsManager m_Manager;

	/// <summary>
	/// The first read creates a GameObject holding an AVRatingsManagerAndroid.
	/// </summary>
	public static AVRatingsManager Manager
	{
		get
		{
			if (m_Manager == null)
			{
				GameObject obj = new GameObject("AVRatingsManager");
				m_Manager = obj.AddComponent<AVRatingsManagerAndroid>();
			}

			return m_Manager;
		}
	}

	#region Initialization

	void Start()
	{
		OnStart();
	}

	protected virtual void OnStart()
	{
	}

	#endregion

	public virtual bool HasRated()
	{
		return PlayerData.AskedToRate == 1;
	}

	/// <summary>
	/// Platform prompts call this after their own work; it records the ask for platforms that have
	/// no prompt.
	/// </summary>
	public virtual void AskToRate()
	{
		PlayerData.AskedToRate = 1;
	}
}
