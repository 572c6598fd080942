using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads the scene named on the command line with its mode and level, then
/// takes typed commands until the input ends.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Variables.ModeType mode = args.Length > 1 ? (Variables.ModeType)Enum.Parse(typeof(Variables.ModeType), args[1]) : Variables.ModeType.StoryMode;
		Scenes.Start(args.Length > 0 ? args[0] : "race", mode, args.Length > 2 ? int.Parse(args[2]) : 0);
		int second = 0;
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ');
			if (words[0] == "wait")
			{
				for (int i = 0; i < int.Parse(words[1]); i++)
				{
					SceneManager.Run(1);
					Console.WriteLine(Screen(++second));
				}
			}
			else if (words[0] == "swipe")
			{
				Scenes.Swipe();
			}
			else if (words[0] != "" && !SceneManager.SendToAll(words[0]))
			{
				Console.WriteLine("unknown command: " + words[0]);
			}
		}
	}

	/// <summary>
	/// One line of what the screen shows: texts, sprites, bars, scrollbars, camera and time scale.
	/// </summary>
	static string Screen(int second)
	{
		List<string> parts = new List<string>();
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
		{
			if (text.text != "")
			{
				parts.Add(string.Format("\"{0}\"{1}", text.text, text.canvasRenderer.GetAlpha() < 1 ? "(faded)" : ""));
			}
		}
		foreach (Image image in UnityEngine.Object.FindObjectsOfType<Image>())
		{
			if (image.sprite != null && image.enabled)
			{
				parts.Add("[" + image.sprite.name + "]");
			}
		}
		string line = second + "s " + string.Join(" ", parts) + " | bars";
		foreach (Image bar in Scenes.bars)
		{
			line += string.Format(" {0:F2}", bar.fillAmount);
		}
		line += " | scrollbars";
		foreach (Scrollbar scrollbar in UnityEngine.Object.FindObjectsOfType<Scrollbar>())
		{
			line += string.Format(" {0:F2}", scrollbar.value);
		}
		return line + " | camera " + Camera.main.transform.position + " | timeScale " + Time.timeScale;
	}
}
