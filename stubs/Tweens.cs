// Stand-in for the UI tween library's TweenPosition and TweenRotation: a position tween jumps to its
// end, a rotation tween turns its object while enabled.
using UnityEngine;

public class TweenPosition : MonoBehaviour
{
	public Vector3 from, to;

	public void PlayForward() => transform.position = to;
	public void PlayReverse() => transform.position = from;
}

public class TweenRotation : MonoBehaviour
{
	void Update() => transform.Rotate(new Vector3(0, 90 * Time.deltaTime, 0));
}
