using UnityEngine;

/// <summary>
/// Turns on one randomly chosen child object and leaves the others as they are.
/// </summary>
public class RandomObstacle : MonoBehaviour
{
    /// <summary>
    /// The random objet's.
    /// </summary>
    public GameObject[] randomObject;

    void Start()
    {
        // An empty array throws here, because index 0 is out of range.
        randomObject[Random.Range(0, randomObject.Length)].SetActive(true);
    }
}
