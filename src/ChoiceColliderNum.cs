using UnityEngine;

public class ChoiceColliderNum : MonoBehaviour {

	/// <summary>
	/// The number of the choice this collider stands for.
	/// </summary>
	public int ChoiceNum;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
