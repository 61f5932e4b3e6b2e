using UnityEngine;

/// <summary>
/// Empty component with no fields or behaviour beyond being attachable to a GameObject.
/// </summary>
public class ShareBarClass : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
