// Stand-in for NGUI's widgets (UIRect, UIWidget, UISprite, UITexture, UI2DSprite, UILabel) and their atlas and
// font: MonoBehaviours that draw nothing and keep what is set on them. A widget's rectangle (width, height,
// pivot) is real, as the tables, grids and scroll views lay out and measure by it, and serialized as NGUI's (a copy
// keeps its size).
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public enum AnchorUpdate { OnEnable, OnUpdate }

    /// <summary>One side's anchor: held, not applied (nothing is laid out by anchors here).</summary>
    [Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public int absolute;
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();
    public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

    public abstract float alpha { get; set; }
    /// <summary>The alpha with those of the rects above it multiplied in.</summary>
    public float finalAlpha { get { var p = parent; return alpha * (p != null ? p.finalAlpha : 1f); } }
    public Transform cachedTransform { get { return transform; } }
    public UIRect parent { get { return transform.parent == null ? null : NGUITools.FindInParents<UIRect>(transform.parent); } }
    public UIRoot root { get { return NGUITools.FindInParents<UIRoot>(transform); } }
    public Camera anchorCamera
    {
        get { var c = NGUITools.FindInParents<UICamera>(transform) ?? FindObjectOfType<UICamera>(); return c == null ? null : c.cachedCamera; }
    }

    public void UpdateAnchors() { }
    public void ResetAnchors() { }
    public void ResetAndUpdateAnchors() { }
    public void ParentHasChanged() { }

    public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
    {
        var t = go == null ? null : go.transform;
        leftAnchor.target = rightAnchor.target = bottomAnchor.target = topAnchor.target = t;
        leftAnchor.absolute = left; bottomAnchor.absolute = bottom; rightAnchor.absolute = right; topAnchor.absolute = top;
    }

    protected virtual void Awake() { }
    protected virtual void OnInit() { }
    protected virtual void OnStart() { }
    protected virtual void OnUpdate() { }
    protected virtual void OnDisable() { }
    protected virtual void OnDestroy() { }

    protected void OnEnable() { OnInit(); }
    protected void Start() { OnStart(); }
    public void Update() { OnUpdate(); }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    [SerializeField] int mWidth = 100, mHeight = 100;

    public Pivot pivot = Pivot.Center;
    public int depth;
    public Color color = Color.white;
    public bool autoResizeBoxCollider;

    public override float alpha { get { return color.a; } set { color.a = value; } }
    public virtual int minWidth { get { return 2; } }
    public virtual int minHeight { get { return 2; } }
    public int width { get { return mWidth; } set { mWidth = Math.Max(value, minWidth); if (autoResizeBoxCollider) ResizeCollider(); } }
    public int height { get { return mHeight; } set { mHeight = Math.Max(value, minHeight); if (autoResizeBoxCollider) ResizeCollider(); } }
    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }
    public UIPanel panel { get { return NGUITools.FindInParents<UIPanel>(transform); } }
    /// <summary>The batch the panel draws this widget in: none, as nothing is drawn here.</summary>
    [NonSerialized] public UIDrawCall drawCall;

    /// <summary>The rectangle's corners in world space: bottom-left, top-left, top-right, bottom-right.</summary>
    public Vector3[] worldCorners
    {
        get
        {
            var r = LocalRect();
            var t = transform;
            return new[] { t.TransformPoint(new Vector3(r.x, r.y)), t.TransformPoint(new Vector3(r.x, r.w)),
                t.TransformPoint(new Vector3(r.z, r.w)), t.TransformPoint(new Vector3(r.z, r.y)) };
        }
    }

    /// <summary>Left, bottom, right, top in the widget's own space, from its pivot and size.</summary>
    internal Vector4 LocalRect()
    {
        var po = NGUIMath.GetPivotOffset(pivot);
        float x0 = -po.x * mWidth, y0 = -po.y * mHeight;
        return new Vector4(x0, y0, x0 + mWidth, y0 + mHeight);
    }

    public void SetDimensions(int w, int h) { width = w; height = h; }
    public void SetDirty() { }

    /// <summary>Fits a BoxCollider on this object to the widget's rectangle.</summary>
    public void ResizeCollider()
    {
        var box = GetComponent<BoxCollider>();
        if (box == null) return;
        var r = LocalRect();
        box.center = new Vector3((r.x + r.z) * 0.5f, (r.y + r.w) * 0.5f);
        box.size = new Vector3(mWidth, mHeight);
    }

}

public abstract class UIBasicSprite : UIWidget
{
    public enum Flip { Nothing, Horizontally }

    public Flip flip = Flip.Nothing;
    public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
    public UIAtlas atlas;
    public string spriteName;
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;
    public Material material;
    public Shader shader;
    /// <summary>The bundle the texture comes from (set in the scene).</summary>
    public string AssetBundlePath;

    /// <summary>No bundle is loaded on the stand-in, so there is never anything to wait for.</summary>
    public bool IsAssetBundleLoaded { get { return true; } }

    public void UnloadTextureAndMaterial() { mainTexture = null; material = null; }

    public void MakePixelPerfect()
    {
        if (mainTexture != null) SetDimensions(mainTexture.width, mainTexture.height);
    }
}

public class UI2DSprite : UIBasicSprite
{
    public Texture mainTexture;
    public Material material;
}

public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

    string mText = "";

    public string text { get { return mText; } set { mText = value ?? ""; } }
    public UIFont bitmapFont;
    public UIFont font { get { return bitmapFont; } set { bitmapFont = value; } }
    public int fontSize = 16;
    public int spacingY;
    public int maxLineCount;
    public Overflow overflowMethod = Overflow.ShrinkContent;
    public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
    public Color effectColor = Color.black;
    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);

    /// <summary>The size the text takes when printed within the label (see NGUIText for the measure).</summary>
    public Vector2 printedSize
    {
        get
        {
            UpdateNGUIText();
            string wrapped;
            NGUIText.WrapText(mText, out wrapped, false);
            return NGUIText.CalculatePrintedSize(wrapped);
        }
    }

    /// <summary>Puts this label's font size, spacing, width and line limit in NGUIText's shared settings.</summary>
    public void UpdateNGUIText()
    {
        NGUIText.fontSize = fontSize;
        NGUIText.spacingY = spacingY;
        NGUIText.rectWidth = overflowMethod == Overflow.ResizeFreely ? 1000000 : width;
        NGUIText.rectHeight = overflowMethod == Overflow.ClampContent ? height : 1000000;
        NGUIText.maxLines = maxLineCount;
    }
}

public class UIAtlas : MonoBehaviour
{
    public UIAtlas replacement;
    public Material spriteMaterial;
}

public class UIFont : MonoBehaviour
{
    public UIFont replacement;
    public int defaultSize = 16;
}
