using UnityEngine;

/// <summary>
/// The collision handler here has no body.
/// </summary>
public class controll_vacham_main : MonoBehaviour {
    bool dame_no = false;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void xuly_dame(GameObject other)
    {
    }
}
