/*
 * Collects the ParallaxLayer children of this object and shifts each of them whenever the
 * ParallaxCamera reports horizontal movement. Start subscribes Move to onCameraTranslate. If no
 * camera is assigned, it uses the component on the main camera.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParallaxBackground : MonoBehaviour {
	public ParallaxCamera parallaxCamera;
	List<ParallaxLayer> parallaxLayers = new List<ParallaxLayer>();

	void Start ()
	{
		if (parallaxCamera == null)
			parallaxCamera = Camera.main.GetComponent<ParallaxCamera>( );

		if( parallaxCamera != null )
			parallaxCamera.onCameraTranslate += Move;

		SetLayers( );
	}
	
	void SetLayers()
	{
		// Clears the list first, so calling this again does not add a layer twice; children
		// without a ParallaxLayer are skipped.
		parallaxLayers.Clear( );

		for (int i = 0; i < transform.childCount; i++)
		{
			ParallaxLayer layer = transform.GetChild( i ).GetComponent<ParallaxLayer>();

			if (layer != null)
			{
				layer.name = "Layer-" + i;
				parallaxLayers.Add( layer );
			}
		}
	}

	void Move(float delta)
	{
		foreach (ParallaxLayer layer in parallaxLayers)
		{
			layer.Move( delta );
		}
	}
}
