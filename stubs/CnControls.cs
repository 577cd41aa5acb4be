// Stand-in for the CnControls touch-input package: its input manager reads the same button and axis
// state as the engine stand-in's Input; the joystick is an empty component.
using UnityEngine;

namespace CnControls
{
	public static class CnInputManager
	{
		/// <summary>True in the frame after the host pressed the button.</summary>
		public static bool GetButtonDown(string buttonName) { return Engine.pressed.Contains(buttonName); }
		public static float GetAxis(string axisName) { return Input.GetAxis(axisName); }
	}

	public class SimpleJoystick : MonoBehaviour { }
}
