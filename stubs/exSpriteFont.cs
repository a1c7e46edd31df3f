// Stand-in for ex2D's exSpriteFont, a text sprite drawn with a bitmap font (only its text and colours are kept).
using UnityEngine;

public class exSpriteFont : MonoBehaviour
{
	public string text = string.Empty;
	public Color topColor = Color.white;
	public Color botColor = Color.white;
}
