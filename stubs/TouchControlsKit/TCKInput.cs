// Stands in for TouchControlsKit's TCKInput: reads the touch phases and axes the Host holds (Host.SetAxis / ReleaseAxis).
using UnityEngine;

namespace TouchControlsKit
{
	public static class TCKInput
	{
		public static TCKTouchPhase GetTouchPhase(string controllerName) { return (TCKTouchPhase)Host.GetTouch(controllerName, out float x, out float y); }
		public static float GetAxis(string controllerName, AxisType axisType) { Host.GetTouch(controllerName, out float x, out float y); return axisType == AxisType.X ? x : y; }
		public static float GetAxis(string controllerName, string axisName) { Host.GetTouch(controllerName, out float x, out float y); return axisName == "Vertical" ? y : x; }
	}
}
