// Replacement of the NGUI plug-in's widgets that src/ uses: fields only, nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();
	public float aspectRatio = 1f;
	public AspectRatioSource keepAspectRatio;

	public class AnchorPoint
	{
		public int absolute;
	}

	public enum AspectRatioSource
	{
		Free,
		BasedOnWidth,
		BasedOnHeight
	}
}

public class UISprite : UIWidget
{
	public float fillAmount;
}

public class UILabel : UIWidget
{
	public string text;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}
