// Stand-in for the on-screen joystick (ETCJoystick): its Y axis is set by the host.
using UnityEngine;

public class ETCJoystick : MonoBehaviour
{
	public ETCAxis axisY = new ETCAxis();
}

public class ETCAxis
{
	public float axisValue;
}
