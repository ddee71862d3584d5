using UnityEngine;

public class CharaMessage : MonoBehaviour {

	public GameObject MessageBg;
	public GameObject Chara;

	public GameObject SpeedUpMessage;
	public GameObject GuideMessage;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Hides the message, the character and both texts in one call, so no text is left visible for
	/// the next showing.
	/// </summary>
	public void AnimFinish(){
		MessageBg.SetActive (false);
		Chara.SetActive (false);

		SpeedUpMessage.SetActive(false);
		GuideMessage.SetActive(false);
	}
}
