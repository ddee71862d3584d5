// Stand-in for the FXMaker effect base.
using UnityEngine;

public class NcEffectBehaviour : MonoBehaviour
{
	public virtual void OnUpdateEffectSpeed(float fSpeedRate, bool bRuntime) { }

	// Passes a runtime speed change on to every effect of target and its children.
	public static void AdjustSpeedRuntime(GameObject target, float fSpeedRate)
	{
		foreach (NcEffectBehaviour effect in target.GetComponents<NcEffectBehaviour>()) {
			effect.OnUpdateEffectSpeed(fSpeedRate, true);
		}
		foreach (Transform child in target.transform) {
			AdjustSpeedRuntime(child.gameObject, fSpeedRate);
		}
	}
}
