/*
 * Callback types for axis input, one also taking the touch phase.
 */
namespace TouchControlsKit
{
    public delegate void AxesAlwaysHandler(float axisX, float axisY, TCKTouchPhase touchPhase);

    public delegate void AxesEventHandler(float axisX, float axisY);
}
