/*
 * Listens to joystick move and move-end events while enabled and reacts only to the joystick named
 * MoveLeverJoyStick, logging its vertical axis on each move.
 */
using UnityEngine;

public class LeverJoystickEvent : MonoBehaviour {
	
	void OnEnable()
	{
		EasyJoystick.On_JoystickMove += On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd += On_JoystickMoveEnd;
	}

	void OnDisable()
	{
		// Removing a handler that is not subscribed has no effect on a C# event, so removing again
		// in OnDestroy after OnDisable does no harm.
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
	}
	
	
	void OnDestroy()
	{
		// Unsubscribe
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
	}
	
	
	#region Joystick Event
	
	private void On_JoystickMoveEnd(MovingJoystick move)
	{
		if (move.joystickName == "MoveLeverJoyStick"){
		}
	}

	private void On_JoystickMove(MovingJoystick move)
	{
		if (move.joystickName == "MoveLeverJoyStick"){
			Debug.Log("joy y"+move.joystickAxis.y);
			if(Mathf.Abs(move.joystickAxis.y) >  0  && Mathf.Abs(move.joystickAxis.y) < 0.5){
			} else if(Mathf.Abs(move.joystickAxis.y) >= 0.5){
			}
		}
	}

	#endregion
}
