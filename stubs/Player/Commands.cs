// Stands in for the device's touches and keys: the typed commands that run frames, press the game's buttons and read the screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Commands
{
	/// <summary>Runs one command line; false after "quit".</summary>
	public static bool Execute(string strLine)
	{
		string[] args = strLine.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (args.Length == 0 || args[0].StartsWith("#"))
			return true;

		try
		{
			switch (args[0])
			{
				case "wait": Host.Run(Number(args, 1)); break;
				case "press": EnsureShown(); Press(args[1], args.Length > 2 ? Rest(strLine, 2) : null); break;
				case "click": EnsureShown(); Click(Rest(strLine, 1)); break;
				case "key": Key(args[1], Number(args, 2)); break;
				case "axis": Axis(args); break;
				case "set": EnsureShown(); Set(args[1], Rest(strLine, 2)); break;
				case "screen": Screen(); break;
				case "quit": return false;
				default: Host.Output("unknown command: " + args[0] + " (wait, press, click, key, axis, set, screen, quit)"); break;
			}
		}
		catch (IndexOutOfRangeException)
		{
			Host.Output("missing argument: " + strLine.Trim());
		}
		catch (FormatException)
		{
			Host.Output("not a number: " + strLine.Trim());
		}
		return true;
	}

	// A touch reaches a scene only once it is on screen: a scene just loaded first runs its first frame.
	static void EnsureShown()
	{
		if (!Host.SceneShown)
			Host.Frame();
	}

	// The line after its first n words: button names made at run time can hold spaces ("ib_Agent Pistol").
	static string Rest(string strLine, int nWords)
	{
		string strRest = strLine.Trim();
		for (int i = 0; i < nWords; i++)
		{
			int nSpace = strRest.IndexOfAny(new[] { ' ', '\t' });
			if (nSpace < 0)
				throw new IndexOutOfRangeException();
			strRest = strRest.Substring(nSpace + 1).TrimStart();
		}
		return strRest;
	}

	static float Number(string[] args, int nIndex)
	{
		return float.Parse(args[nIndex], CultureInfo.InvariantCulture);
	}

	static GameObject Find(string strName, bool bActiveOnly)
	{
		GameObject found = null;
		foreach (GameObject obj in Host.Objects)
		{
			if (obj.name != strName)
				continue;
			if (obj.activeInHierarchy)
				return obj;
			if (found == null && !bActiveOnly)
				found = obj;
		}
		return found;
	}

	/// <summary>
	/// Clicks the open (active) button that sends HANDLER, the one named BUTTON when given, as a
	/// finger would; a disabled one sends nothing. A touch takes a frame.
	/// </summary>
	static void Press(string strHandler, string strButton)
	{
		GameObject disabled = null;
		foreach (GameObject obj in Host.Objects)
		{
			if (!obj.activeInHierarchy || (strButton != null && obj.name != strButton))
				continue;
			foreach (UIButtonMessage message in obj.GetComponents<UIButtonMessage>())
			{
				if (!message.enabled || message.functionName != strHandler)
					continue;
				if (Disabled(obj))
				{
					disabled = disabled ?? obj;
					continue;
				}
				message.OnClick();
				Host.Frame();
				return;
			}
		}
		if (disabled != null)
			Host.Output("button " + disabled.name + " is disabled");
		else
			Host.Output("no open button sends " + strHandler + (strButton == null ? "" : " as " + strButton) + " in scene " + Host.SceneName);
	}

	// A disabled NGUI button takes no click.
	static bool Disabled(GameObject obj)
	{
		UIButton button = obj.GetComponent<UIButton>();
		return button != null && !button.isEnabled;
	}

	/// <summary>
	/// Clicks the open button object named NAME (one made at run time) through its UIButtonMessage.
	/// Of two buttons with one name, "NAME/TEXT" clicks the one whose label reads TEXT, as screen
	/// shows it ("ib_Agent Rifle/Label: Unequip" -> click ib_Agent Rifle/Unequip).
	/// </summary>
	static void Click(string strName)
	{
		int nSlash = strName.LastIndexOf('/');
		foreach (GameObject obj in Host.Objects)
		{
			if (!obj.activeInHierarchy)
				continue;
			if (obj.GetComponent<UIButtonMessage>() != null && (obj.name == strName
				|| (nSlash > 0 && obj.name == strName.Substring(0, nSlash) && obj.GetComponentInChildren<UILabel>()?.text == strName.Substring(nSlash + 1))))
			{
				if (Disabled(obj))
				{
					Host.Output("button " + obj.name + " is disabled");
					return;
				}
				obj.GetComponent<UIButtonMessage>().OnClick();
				Host.Frame();
				return;
			}
		}
		Host.Output("no button " + strName + " in scene " + Host.SceneName);
	}

	// A key or a TouchControlsKit control is held for S seconds of frames, then let go; one more
	// frame delivers the release.
	static void Key(string strKey, float fSeconds)
	{
		KeyCode key;
		if (!Enum.TryParse(strKey, true, out key))
		{
			Host.Output("no key " + strKey + " (a KeyCode name, e.g. Space, Return, G)");
			return;
		}
		Host.SetKey(key, true);
		Host.Run(fSeconds);
		Host.SetKey(key, false);
		Host.Frame();
	}

	// axis NAME X Y [NAME X Y ...] S: the controls are held together.
	static void Axis(string[] args)
	{
		if (args.Length < 5 || (args.Length - 2) % 3 != 0)
			throw new IndexOutOfRangeException();
		float fSeconds = Number(args, args.Length - 1);
		for (int i = 1; i < args.Length - 1; i += 3)
			Host.SetAxis(args[i], Number(args, i + 1), Number(args, i + 2));
		Host.Run(fSeconds);
		for (int i = 1; i < args.Length - 1; i += 3)
			Host.ReleaseAxis(args[i]);
		Host.Frame();
	}

	/// <summary>
	/// Types TEXT into the active input NAME, turns the toggle NAME on or off, or drags the slider
	/// NAME to a value (0..1), as the device's keyboard and touches do.
	/// </summary>
	static void Set(string strName, string strValue)
	{
		GameObject obj = Find(strName, true);
		UIInput input = obj == null ? null : obj.GetComponent<UIInput>();
		UIToggle toggle = obj == null ? null : obj.GetComponent<UIToggle>();
		UISlider slider = obj == null ? null : obj.GetComponent<UISlider>();
		if (input != null)
			input.value = strValue;
		else if (toggle != null)
			toggle.value = strValue == "on";
		else if (slider != null)
			slider.value = float.Parse(strValue, CultureInfo.InvariantCulture);
		else
			Host.Output("no input, toggle or slider " + strName + " in scene " + Host.SceneName);
	}

	/// <summary>
	/// The scene's name, then what the active objects show: labels with text, sprites with a picture,
	/// toggles and sliders.
	/// An object inside a row or button made at run time is shown as "parent/name", so the button
	/// to click can be read off ("ib_Agent Pistol/Label: Equip").
	/// </summary>
	static void Screen()
	{
		Host.Output("screen: " + Host.SceneName);
		foreach (GameObject obj in Host.Objects.ToList())
		{
			if (!obj.activeInHierarchy)
				continue;
			string strName = obj.name;
			Transform parent = obj.transform.parent;
			if (parent != null && !parent.GetComponents<MonoBehaviour>().Any(c => c.GetType().Assembly == typeof(GameControl).Assembly))
				strName = parent.name + "/" + strName;
			foreach (UILabel label in obj.GetComponents<UILabel>())
				if (label.enabled && !string.IsNullOrEmpty(label.text))
					Host.Output("  " + strName + ": " + label.text.Replace("\n", " / "));
			foreach (UISprite sprite in obj.GetComponents<UISprite>())
				if (sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName))
					Host.Output("  " + strName + ": sprite " + sprite.spriteName);
			foreach (UIToggle toggle in obj.GetComponents<UIToggle>())
				if (toggle.enabled)
					Host.Output("  " + strName + ": " + (toggle.value ? "on" : "off"));
			foreach (UISlider slider in obj.GetComponents<UISlider>())
				if (slider.enabled)
					Host.Output("  " + strName + ": " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
		}
	}
}
