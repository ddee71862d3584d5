// Stand-in for the ex2D sprite font: a label that holds its text; nothing is drawn.
using UnityEngine;

public class exSpriteFont : MonoBehaviour
{
	public string text = "";
}
