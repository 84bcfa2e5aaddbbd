using UnityEngine;

public class CustomInputManager
{
	// The buttons (O, A) of controller player+1, named as "O_1" in the engine's input.
	public static bool GetButton(string name, int player)
	{
		return Input.GetButton(name + "_" + (player + 1));
	}

	public static bool GetButton(string name)
	{
		return GetButton(name, 0) || GetButton(name, 1);
	}

	// The axes (X, Y) of either controller.
	public static float GetAxis(string name)
	{
		return Input.GetAxis(name);
	}
}
