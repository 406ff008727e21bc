// Stand-in for Unity's UI (UnityEngine.UI): the widgets keep the values the scripts set; nothing is drawn.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public float fillAmount = 1f;
	}

	public class Slider : MonoBehaviour
	{
		public float value;
	}

	public class Button : MonoBehaviour { }
}
