/*
 * Destroys its own GameObject as soon as the component awakes.
 */
using UnityEngine;

/// <summary>
/// 起動時に自身のオブジェクトを削除
/// </summary>

public class NcDontActive : NcEffectBehaviour
{
	public NcDontActive(){}

	void Awake()
	{
		Destroy (this.gameObject);
	}

	void OnEnable()
	{
	}
}
