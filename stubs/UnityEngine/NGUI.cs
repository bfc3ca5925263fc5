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

public class UILabel : UIWidget
{
    public string text = "";
}

/// <summary>
/// Something drawn: here only its tint and its size, centred on its object.
/// </summary>
public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
}

public static class NGUIMath
{
    /// <summary>
    /// The world box round the active widgets under the transform; with none, a box of no size
    /// at the transform.
    /// </summary>
    public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
    {
        UIWidget[] widgets = trans.gameObject.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0)
        {
            return new Bounds(trans.position, Vector3.zero);
        }
        Bounds b = Box(widgets[0]);
        for (int i = 1; i < widgets.Length; i++)
        {
            b.Encapsulate(Box(widgets[i]));
        }
        return b;
    }

    private static Bounds Box(UIWidget w)
    {
        return new Bounds(w.transform.position, Vector3.Scale(new Vector3(w.width, w.height, 0), w.transform.lossyScale));
    }
}

public static class NGUITools
{
    /// <summary>
    /// The camera that draws the layer: here every camera draws every layer, so the first
    /// active one, or null.
    /// </summary>
    public static Camera FindCameraForLayer(int layer)
    {
        Object[] cameras = Object.FindObjectsOfType(typeof(Camera));
        return cameras.Length > 0 ? (Camera)cameras[0] : null;
    }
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
