using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Uses CameraTransofrm to sort OutlineGlowRendererss by camera.
public class OutlineGlowRendererSort : IComparer<OutlineGlowRenderer>
{

	/// <summary>
	/// Farther renderers sort first, and equal distances return 0. If Camera.current cannot
	/// be read, every pair compares as equal.
	/// </summary>
	public int Compare(OutlineGlowRenderer x, OutlineGlowRenderer y)
	{
		Vector3 cameraTransform;
			
		try
		{
			cameraTransform = Camera.current.transform.position;
		}
		catch
		{
			Debug.Log("Couldn't find current camera!");
			return 0;
		}
			
		float disFromCameraX = (x.transform.position - cameraTransform).magnitude;
		float disFromCameraY = (y.transform.position - cameraTransform).magnitude;
	
		if(disFromCameraX > disFromCameraY)
		{
			return -1;
		}
		else if(disFromCameraX < disFromCameraY)
		{
			return 1;
		}
		return 0;
	}
}
