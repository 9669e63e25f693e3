// Stand-in for Unity's UI controls: a slider's value and a label's text, nothing drawn.
namespace UnityEngine.UI
{
	public class Slider : MonoBehaviour
	{
		public float value;
	}

	public class Text : MonoBehaviour
	{
		public string text;
	}
}
