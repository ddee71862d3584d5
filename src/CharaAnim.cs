/*
 * Shows the character's message: when GameController's SpeedUpFlag is set it shows the speed-up
 * text, otherwise the guide text. Either way the background is activated and plays MessageBgAnim.
 */
using UnityEngine;

public class CharaAnim : MonoBehaviour {

	public GameObject MessageBg;
	public GameObject SpeedUpMessage;
	public GameObject GuideMessage;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void  CharaMessage(){
		if (GameController.sInstance.SpeedUpFlag == true) {
			// Clearing the flag means the speed-up text shows only once per setting.
			GameController.sInstance.SpeedUpFlag = false;

			SpeedUpMessage.SetActive(true);
			GuideMessage.SetActive(false);

			MessageBg.SetActive(true);
			MessageBg.animation.Play ("MessageBgAnim");
		} else {
			SpeedUpMessage.SetActive(false);
			GuideMessage.SetActive(true);

			MessageBg.SetActive(true);
			MessageBg.animation.Play ("MessageBgAnim");
		}
	}
}
