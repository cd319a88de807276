// The engine's part for the example and the tests: building scene objects in code, as the scenes'
// Inspector would have set them, and printing what the player would see.
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;

public static class Kit
{
	/// <summary>A new object under parent, with a tag, active unless said otherwise.</summary>
	public static GameObject Obj(string name, Transform parent = null, string tag = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		if (tag != null) go.tag = tag;
		if (!active) go.SetActive(false);
		return go;
	}

	public static T Add<T>(string name, Transform parent = null, string tag = null) where T : Component, new()
	{
		return Obj(name, parent, tag).AddComponent<T>();
	}

	public static TextMeshProUGUI Label(string name, Transform parent = null)
	{
		return Add<TextMeshProUGUI>(name, parent);
	}

	public static PlayMakerFSM Fsm(GameObject go)
	{
		return go.GetComponent<PlayMakerFSM>() ?? go.AddComponent<PlayMakerFSM>();
	}

	/// <summary>The events a state machine was sent, in order.</summary>
	public static string Events(PlayMakerFSM fsm)
	{
		return string.Join(", ", fsm.Fsm.events);
	}

	public static TextAsset TeamCsv()
	{
		return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "teamData.csv")));
	}

	public static Color Rgb(float r, float g, float b) { return new Color(r, g, b); }

	public static void Say(string line) { Console.WriteLine(line); }

	public static void Screen(string title) { Console.WriteLine(); Console.WriteLine("== " + title + " =="); }

	/// <summary>Drags the mouse across the screen by dx pixels over two frames.</summary>
	public static void Drag(float dx)
	{
		Input.mousePosition = new Vector3(960f, 540f, 0f);
		Input.mouseDown = true;
		Engine.Frame();
		Input.mousePosition = new Vector3(960f + dx, 540f, 0f);
		Input.mouseUp = true;
		Engine.Frame();
	}
}
