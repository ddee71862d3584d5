using UnityEngine;

/// <summary>
/// Behaviour with empty Unity callbacks.
/// </summary>
public class GameMa : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
