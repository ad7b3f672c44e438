using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using URSECore;

/// <summary>
/// Plays the engine's part: builds a window as its scene would, sends it the engine's calls and the player's steps.
/// </summary>
public static class Scene
{
	#region variables

	/// <summary>
	/// Loc042's slots: the scene objects that mark them, at their scene positions.
	/// </summary>
	public static readonly Dictionary<string, Vector3> coinSlots = new Dictionary<string, Vector3>
	{
		{"Coin1", new Vector3(640.5f, 440f, 885f)},
		{"Coin2", new Vector3(650f, 650f, 885f)},
		{"Coin3", new Vector3(390f, 660f, 885f)},
		{"Coin4", new Vector3(360f, 455.25f, 885f)},
		{"Coin5", new Vector3(400f, 230f, 885f)},
		{"CoinHide", new Vector3(620f, 320f, 885f)}
	};

	#endregion

	#region main

	public static MGActions Open(string window)
	{
		GameObject win = new GameObject(window);
		win.AddComponent<BaseWindowControl>();
		MGActions actions;
		if (window == "Loc042")
		{
			actions = win.AddComponent<Loc042Actions>();
			foreach (KeyValuePair<string, Vector3> slot in coinSlots)
				AddControl(win, slot.Key).transform.localPosition = slot.Value;
		}
		else
		{
			actions = win.AddComponent<Loc041zoom2Actions>();
			for (int i = 1; i < 11; i++)
			{
				AddControl(win, "B" + i);
				AddControl(win, "B" + i + "Copy");
			}
		}
		Stat.isDebug = true;
		win.SendMessage("Awake");
		win.SendMessage("OnEnable");
		win.SendMessage("Start");
		return actions;
	}

	static GameObject AddControl(GameObject win, string controlName)
	{
		GameObject cur = new GameObject(controlName);
		cur.transform.parent = win.transform;
		cur.AddComponent<BaseMasterInterfaceControl>().mouseDownMsg = "ChipMouseDown";
		return cur;
	}

	/// <summary>
	/// A player's step: a control's name (clicked), reset, skip, or reopen; returns the window open after it.
	/// </summary>
	public static MGActions Step(MGActions actions, string step)
	{
		BaseMasterInterfaceControl curObj = actions.windowControl.GetInterfaceControl(step);
		if (step == "reset")
			actions.Reset();
		else if (step == "skip")
			actions.QuickSolve();
		else if (step == "reopen")
		{
			actions.gameObject.SendMessage("OnDisable");
			return Open(actions.windowControl.iName);
		}
		else if (curObj)
			curObj.gameObject.SendMessage("OnMouseDown");
		else
			Console.WriteLine("no control " + step);
		return actions;
	}

	/// <summary>
	/// The lit lights (Loc041zoom2) or each coin with the slot it stands on (Loc042), and SOLVED once solved.
	/// </summary>
	public static string Describe(MGActions actions)
	{
		List<string> res = new List<string>();
		if (actions is Loc042Actions)
		{
			for (int i = 1; i < 6; i++)
			{
				Vector3 curPos = actions.windowControl.GetInterfaceControl("Coin" + i).gameObject.transform.localPosition;
				res.Add("Coin" + i + "@" + coinSlots.FirstOrDefault(el => el.Value == curPos).Key);
			}
		}
		else
		{
			for (int i = 1; i < 11; i++)
			{
				if (actions.windowControl.GetInterfaceControl("B" + i).interfaceEnabled)
					res.Add("B" + i);
			}
		}
		if (actions.isSolved)
			res.Add("SOLVED");
		return string.Join(" ", res);
	}

	#endregion
}
