/*
 * Shifts this layer's local x against the camera delta, scaled by parallaxFactor.
 */
using UnityEngine;

public class ParallaxLayer : MonoBehaviour
{
	public float parallaxFactor;

	public void Move(float delta)
	{
		Vector3 newPos = transform.localPosition;
		// A camera move of +2 gives a delta of -2; with factor 0.5 the layer moves +1, half as far
		// as the camera.
		newPos.x -= delta * parallaxFactor;

		transform.localPosition = newPos;
	}
}
