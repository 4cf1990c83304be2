// Stand-in for Unity's UI (UnityEngine.UI): images and texts that keep their values and draw
// nothing.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1;

		/// <summary>
		/// Sizes the object's RectTransform, where it has one, to the sprite.
		/// </summary>
		public void SetNativeSize()
		{
			RectTransform rect = GetComponent<RectTransform>();
			if(sprite != null && rect != null) rect.sizeDelta = sprite.size;
		}
	}

	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
		public TextAnchor alignment;
	}
}
