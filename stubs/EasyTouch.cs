// Stand-in for the EasyTouch and EasyJoystick input plug-ins: not those plug-ins, and no gesture or
// joystick recognition. It holds the events that the scripts in src/ listen to, with one call each
// for the start to raise them.
using System;
using UnityEngine;

public class Gesture {
	public GameObject pickObject;
}

public static class EasyTouch {
	public static event Action<Gesture> On_SimpleTap;
	public static event Action<Gesture> On_DoubleTap;

	public static void SimpleTap(GameObject pickObject) {
		On_SimpleTap?.Invoke(new Gesture { pickObject = pickObject });
	}

	public static void DoubleTap(GameObject pickObject) {
		On_DoubleTap?.Invoke(new Gesture { pickObject = pickObject });
	}
}

public class MovingJoystick {
	public string joystickName;
	public Vector2 joystickAxis;
}

public static class EasyJoystick {
	public static event Action<MovingJoystick> On_JoystickMove;
	public static event Action<MovingJoystick> On_JoystickMoveEnd;

	public static void JoystickMove(string joystickName, Vector2 joystickAxis) {
		On_JoystickMove?.Invoke(new MovingJoystick { joystickName = joystickName, joystickAxis = joystickAxis });
	}

	public static void JoystickMoveEnd(string joystickName) {
		On_JoystickMoveEnd?.Invoke(new MovingJoystick { joystickName = joystickName });
	}
}
