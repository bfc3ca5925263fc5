// Stand-in for the NGUI plug-in of the Unity engine (not NGUI itself): its classes are in the
// global namespace, as NGUI has them. Nothing is drawn.
using UnityEngine;

/// <summary>
/// A texture atlas; here only its name.
/// </summary>
public class UIAtlas : MonoBehaviour
{
}
