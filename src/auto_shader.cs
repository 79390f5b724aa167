using UnityEngine;

public class auto_shader : MonoBehaviour
{
	public Shader haha;

	// Use this for initialization
	void Start ()
	{
		// An empty tag draws every object this camera sees with the replacement shader.
		GetComponent<Camera>().SetReplacementShader(haha, "");

	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
