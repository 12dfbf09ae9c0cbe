/*
 * Unity component whose Start and Update bodies are empty, so it adds no behavior.
 */
using UnityEngine;

public class PetAnimator : MonoBehaviour {

    void Start()
    {        
    }

    void Update()
    {
    }

    
}
