// Part of the Prime31 stand-ins: draws a plug-in's native dialog as a GUI window; a button runs its
// answer and closes the window.
using UnityEngine;

public class PluginWindow : MonoBehaviour
{
	internal string title;
	internal string[] lines, buttons;
	internal System.Action[] answers;

	void OnGUI() { GUI.Window(100, new Rect(262, 234, 500, 300), Draw, title); }

	void Draw(int id)
	{
		for (int i = 0; i < lines.Length; i++) GUI.Label(new Rect(10, 30 + i * 30, 480, 30), lines[i]);
		for (int i = 0; i < buttons.Length; i++)
			if (GUI.Button(new Rect(10 + i * 165, 240, 150, 50), buttons[i]))
			{
				answers[i]();
				Destroy(gameObject);
			}
	}
}
