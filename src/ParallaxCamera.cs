/*
 * Each frame, sends subscribers the camera's x movement as old minus new position. For example,
 * moving from 10 to 12 sends -2.
 */
using UnityEngine;

public class ParallaxCamera : MonoBehaviour
{
	public delegate void ParallaxCameraDelegate(float deltaMovement);
	public ParallaxCameraDelegate onCameraTranslate;

	float oldPosition;

	void Start ()
	{
		oldPosition = transform.position.x;
	}

	void Update()
	{
		if (transform.position.x != oldPosition)
		{
			if (onCameraTranslate != null)
			{
				float delta = oldPosition - transform.position.x;
				onCameraTranslate( delta );
			}

			// Updated even when no one is subscribed, so a later subscriber does not receive
			// movement that is already stale.
			oldPosition = transform.position.x;
		}
	}
}
