// Stand-in for NGUI, the UI kit: widgets, panels, buttons and inputs with only what the scripts use.
// Sprite sizes come from one atlas table of placeholder sizes that the host fills.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	internal float alpha = 1f;
	public int width = 100;
	public int height = 100;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISpriteData
{
	public int width;
	public int height;
}

public class UISprite : UIWidget
{
	internal static Dictionary<string, UISpriteData> atlas = new Dictionary<string, UISpriteData>();
	public string spriteName = string.Empty;
	public float aspectRatio;

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	public UISpriteData GetAtlasSprite()
	{
		UISpriteData data;
		atlas.TryGetValue(spriteName, out data);
		return data;
	}
}

public class UITexture : UIWidget
{
	public Texture2D mainTexture;
}

public class UIPanel : MonoBehaviour { }

public class UIButton : MonoBehaviour { }

public class UIInput : MonoBehaviour
{
	public string value = string.Empty;
}

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;
}

public class UICamera
{
	public static GameObject hoveredObject;
}

public static class NGUIMath
{
	public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
	{
		UIWidget[] widgets = trans.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0)
			return new Bounds(trans.position, Vector3.zero);
		Vector3 min = new Vector3(float.MaxValue, float.MaxValue, 0f), max = new Vector3(float.MinValue, float.MinValue, 0f);
		foreach (UIWidget w in widgets)
		{
			// Each widget is taken as centred on its position, with its pixel size as world units
			// and no pivot or scale, where NGUI uses the widget's world corners.
			Vector3 p = w.transform.position, half = new Vector3(w.width / 2f, w.height / 2f, 0f);
			min = new Vector3(Mathf.Clamp(p.x - half.x, float.MinValue, min.x), Mathf.Clamp(p.y - half.y, float.MinValue, min.y), 0f);
			max = new Vector3(Mathf.Clamp(p.x + half.x, max.x, float.MaxValue), Mathf.Clamp(p.y + half.y, max.y, float.MaxValue), 0f);
		}
		return new Bounds((min + max) * 0.5f, max - min);
	}
}
