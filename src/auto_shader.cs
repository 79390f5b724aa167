using UnityEngine;

public class auto_shader : MonoBehaviour
{
	public Shader haha;

	// Use this for initialization
	void Start ()
	{
		// The second argument is a tag name. Objects whose shader lacks that tag are not drawn by
		// this camera.
		GetComponent<Camera>().SetReplacementShader(haha, "Toony Colors Pro 2/Mobile");

	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
