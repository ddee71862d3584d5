#region usings

using UnityEngine;

#endregion

public class ReadyAnim : MonoBehaviour
{
	public GameObject Start_obj;

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// Hides itself and resets its scale to 0.1 for the next play, then starts ReadyGo on
	/// Start_obj.
	/// </summary>
	private void AnimFinish()
	{
		this.gameObject.SetActive (false);
		this.transform.localScale = new Vector3(0.1f,0.1f,1f);

		Start_obj.SetActive(true);
		Start_obj.animation.Play ("ReadyGo");
	}
}
