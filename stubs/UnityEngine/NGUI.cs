// Stand-in for NGUI, the UI widget kit the game's windows use: the widgets hold their state
// (text, sprite, texture, colour, size); nothing is drawn. A click reaches a widget as Unity
// messages (OnPress(true), OnPress(false), OnClick) sent by the host, which UIEventListener hands on.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
    public int depth;
    public float alpha { get { return color.a; } set { color.a = value; } }
    public void MakePixelPerfect() { }
    public void MarkAsChanged() { }
}

public class UILabel : UIWidget
{
    string m_text = "";
    public string text { get { return m_text; } set { m_text = value ?? ""; } }
    public int fontSize = 20;
    public Color effectColor = Color.black;
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public Material material;
}

public class UIButton : MonoBehaviour
{
    public Color defaultColor = Color.white;
    public GameObject tweenTarget;
    public bool isEnabled
    {
        get { return enabled && (collider == null || collider.enabled); }
        set { if (collider != null) collider.enabled = value; enabled = value; }
    }
    public Collider collider { get { return GetComponent<Collider>(); } }
}

public class UITable : UIWidget
{
    public bool repositionNow;
    /// <summary>Lays the children out again; here it only keeps them in name order, as NGUI's sorted table does.</summary>
    public void Reposition()
    {
        repositionNow = false;
        List<Transform> kids = transform.children.OrderBy(t => t.name, StringComparer.Ordinal).ToList();
        for (int i = 0; i < kids.Count; i++) kids[i].localPosition = new Vector3(0, -i * height, 0);
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public object parameter;

    void OnClick() { onClick?.Invoke(gameObject); }
    void OnPress(bool isPressed) { onPress?.Invoke(gameObject, isPressed); }

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }
}

/// <summary>NGUI's button message: a tap sends the named message to the target (with no target, up to the window).</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (target != null) target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        else SendMessageUpwards(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
