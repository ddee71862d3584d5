using UnityEngine;

public class AnimActiveOff : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Hides this object, so it can be called when an animation finishes playing.
	/// </summary>
	public void ObjOff(){
		gameObject.SetActive (false);
	}
}
