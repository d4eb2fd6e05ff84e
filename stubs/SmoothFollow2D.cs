// Stand-in for the engine's standard camera-follow script SmoothFollow2D: while enabled it keeps the camera
// at the offset from its target that it had on its first frame.
using UnityEngine;

public class SmoothFollow2D : MonoBehaviour
{
	public Transform target;
	Vector3 offset;
	bool placed;

	void Update()
	{
		if (!placed)
		{
			offset = transform.position - target.position;
			placed = true;
		}
		transform.position = target.position + offset;
	}
}
