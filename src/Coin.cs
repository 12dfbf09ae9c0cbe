using UnityEngine;

/// <summary>
/// A pooled coin on the track; GameCoinManager hands it out with Activate and takes it back with
/// Deactivate.
/// </summary>
[RequireComponent(typeof(MeshFilter))]
public class Coin : MonoBehaviour
{
	private const float SpinSpeed = 180.0f;

	/// <summary>
	/// 1 to 3 coins, set with the matching mesh by GameCoinManager.
	/// </summary>
	public int MonetaryValue = 1;
	public MeshFilter meshFilter;

	/// <summary>
	/// World position, also moved by the magnet.
	/// </summary>
	public Vector3 Position;
	public Transform m_ObjectTransform;
	public stCell CurrentCell;

	private bool m_IsActive;

	public bool IsActive
	{
		get
		{
			return m_IsActive;
		}
	}

	void Awake()
	{
		m_ObjectTransform = transform;
		meshFilter = GetComponent<MeshFilter>();

		// A new coin waits in the pool until it is spawned.
		Deactivate();
	}

	public void Activate(Vector3 position)
	{
		Position = position;
		m_ObjectTransform.position = position;
		m_IsActive = true;
		gameObject.SetActive(true);
	}

	public void Deactivate()
	{
		m_IsActive = false;
		CurrentCell = null;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Every reason takes the coin off the track the same way.
	/// </summary>
	public void Deactivate(CoinDestroyReason reason)
	{
		Deactivate();
	}

	public void UpdateCoin()
	{
		if (m_IsActive)
		{
			m_ObjectTransform.Rotate(0.0f, SpinSpeed * Time.deltaTime, 0.0f);
		}
	}
}
