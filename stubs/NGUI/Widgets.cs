// Stand-in for the UI toolkit (NGUI): widgets, panels and roots hold the values scripts set and read; nothing is drawn.
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
	public void SetAnchor(GameObject go) { }
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public int width = 100, height = 100, depth;
	public override float alpha { get { return color.a; } set { color.a = value; } }
	public Vector2 localSize { get { return new Vector2(width, height); } }
	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 16, maxLineCount;
	public bool applyGradient, supportEncoding = true;
	public Color gradientTop, gradientBottom;
	public NGUIText.SymbolStyle symbolStyle = NGUIText.SymbolStyle.Normal;
	// No font here: each character counts half the font size wide, each line one font size high.
	public Vector2 printedSize {
		get {
			string[] lines = (supportEncoding ? NGUIText.StripSymbols(text ?? "") : text ?? "").Split('\n');
			if (maxLineCount > 0 && lines.Length > maxLineCount) Array.Resize(ref lines, maxLineCount);
			int n = 0;
			foreach (string l in lines) n = Math.Max(n, l.Length);
			return new Vector2(n * fontSize * 0.5f, lines.Length * fontSize);
		}
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1f;
	public bool autoResizeBoxCollider;
	public Vector4 border;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public float fillAmount = 1f;
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
	public override void MakePixelPerfect() { if (mainTexture != null) { width = mainTexture.width; height = mainTexture.height; } }
}

public class UIPanel : UIRect
{
	public int depth;
	[SerializeField] float mAlpha = 1f;
	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	// A panel carries a Rigidbody, as the toolkit adds one to it; UITooltip places a tip by the nearest one above its widget.
	protected void Awake() { if (GetComponent<Rigidbody>() == null) gameObject.AddComponent<Rigidbody>(); }
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720, minimumHeight = 320;
	public int activeHeight { get { return Mathf.Max(Screen.height, minimumHeight); } }
}

public class UIAtlas : MonoBehaviour
{
	public Material spriteMaterial;
}
