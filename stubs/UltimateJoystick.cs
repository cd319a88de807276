// Stand-in for the Ultimate Joystick package (UltimateJoystick, UltimateButton): idle unless the host
// moves the stick or presses a button. Positioning keeps the custom spacing it was given.
using System.Collections.Generic;
using UnityEngine;

public class UltimateJoystick : MonoBehaviour
{
	static readonly Dictionary<string, UltimateJoystick> joysticks = new Dictionary<string, UltimateJoystick>();

	public string joystickName = "ultimateJoystick";
	public float customSpacing_X, customSpacing_Y;
	public Vector3 joystickCenter;
	/// <summary>Where the host holds the stick, -1 to 1 on each axis.</summary>
	public Vector2 input;

	void Awake() { joysticks[joystickName] = this; }

	public static Vector2 GetPosition(string name)
	{
		return joysticks.TryGetValue(name, out var j) && j ? j.input : Vector2.zero;
	}

	public void UpdatePositioning()
	{
		joystickCenter = new Vector3(Screen.width * customSpacing_X / 100f, Screen.height * customSpacing_Y / 100f, 0f);
		transform.localPosition = joystickCenter;
	}

	public void ResetJoystick() { input = Vector2.zero; }
}

public class UltimateButton : MonoBehaviour
{
	static readonly Dictionary<string, UltimateButton> buttons = new Dictionary<string, UltimateButton>();

	public string buttonName = "ultimateButton1";
	public float customSpacing_X, customSpacing_Y;
	int downFrame = -1, upFrame = -1;

	void Awake() { buttons[buttonName] = this; }

	/// <summary>The host presses the button: it reads as down in the next frame.</summary>
	public void Press() { downFrame = Time.frameCount + 1; }
	public void Release() { upFrame = Time.frameCount + 1; }

	public static bool GetButtonDown(string name) { return buttons.TryGetValue(name, out var b) && b && b.downFrame == Time.frameCount; }
	public static bool GetButtonUp(string name) { return buttons.TryGetValue(name, out var b) && b && b.upFrame == Time.frameCount; }

	public void UpdatePositioning()
	{
		transform.localPosition = new Vector3(Screen.width * customSpacing_X / 100f, Screen.height * customSpacing_Y / 100f, 0f);
	}
}
