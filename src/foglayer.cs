/*
 * Turns on scene fog at startup with a fixed low density and colour.
 */
using UnityEngine;

public class foglayer : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		RenderSettings.fog = true;
		RenderSettings.fogDensity = 0.0015f;
		RenderSettings.fogColor = new Color32(82,110,111,1);
	}

}
