/*
 * Scene component holding the five pet mesh prefabs. Its Awake registers it as Pet.MeshManager,
 * which the SetPetAs methods then read.
 */
using UnityEngine;

public class PetMeshManager : MonoBehaviour
{
    public GameObject SiameseCatMesh;
    public GameObject ChihuahuaDogMesh;
    public GameObject ClaudeTheCrabMesh;
    public GameObject ToySoldierMesh;
    public GameObject AngryGrandadMesh;

    void Awake()
    {
        Pet.MeshManager = this;
    }
}
