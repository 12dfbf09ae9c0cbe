// Stand-in for NGUI: UIAtlas, the sprite sheet a UISprite draws from. No art here: only the type.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
