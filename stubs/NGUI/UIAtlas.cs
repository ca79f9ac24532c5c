// Stands in for NGUI's UIAtlas: a sprite atlas. Here it is only a named object that sprites point at
// (its name is its GameObject's); no texture is loaded.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
