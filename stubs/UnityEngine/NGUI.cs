// Stand-in for the NGUI plug-in of the Unity engine (not NGUI itself): its classes are in the
// global namespace, as NGUI has them. Nothing is drawn: a label is its text, an input its value,
// and a click is the OnClick message that the player example sends.
using UnityEngine;

/// <summary>
/// A texture atlas; here only its name.
/// </summary>
public class UIAtlas : MonoBehaviour
{
}

public class UILabel : MonoBehaviour
{
    public string text = "";
}

/// <summary>
/// Something drawn: here only its tint.
/// </summary>
public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

/// <summary>
/// A sprite of an atlas. No atlas is loaded here, so the sprite keeps its atlas by name.
/// </summary>
public class UISprite : UIWidget
{
    public string atlasName;
    public string spriteName;
}

public class UIInput : MonoBehaviour
{
    public string value = "";
}

/// <summary>
/// Passes the object's messages on to delegates.
/// </summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }

    void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
}
