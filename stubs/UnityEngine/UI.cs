// Stand-in for Unity's UI (UnityEngine.UI): a text on the screen, as plain data.
namespace UnityEngine.UI;

public class Text : Component
{
	public string text;
}
