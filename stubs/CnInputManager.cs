// Stand-in for the CnControls touch-pad input: its axes are the engine stand-in's pointer axes,
// the pointer's movement this frame while it is held.
using UnityEngine;

namespace CnControls {

	public static class CnInputManager {
		public static float GetAxis (string axisName) { return Input.GetAxis (axisName); }
	}
}
