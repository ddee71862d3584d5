#region usings

using UnityEngine;

#endregion

public class StartAnim : MonoBehaviour 
{

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Hides itself, resets its scale to 0.1 for reuse, then starts the game.
	/// </summary>
	private void AnimFinish()
	{
		this.gameObject.SetActive (false);
		this.transform.localScale = new Vector3(0.1f,0.1f,1f);
		GameController.sInstance.GameStart ();
	}
}
