/*
 * Attaches to a parent object and links another GameObject; runtime effect-speed changes are
 * passed to AdjustSpeedRuntime for the linked object, while non-runtime updates do nothing.
 */
using UnityEngine;

/// <summary>
/// リンク先オブジェクトのエフェクト速度を連動させる
/// </summary>

public class NcDetachObject : NcEffectBehaviour
{
	public		GameObject	m_LinkGameObject;


	public static void Create( GameObject parentObj, GameObject linkObject )
	{
		NcDetachObject	pNcDetachObject = parentObj.AddComponent<NcDetachObject>();

		pNcDetachObject.m_LinkGameObject = linkObject;
	}

	public override void OnUpdateEffectSpeed (float fSpeedRate, bool bRuntime)
	{
		if ( bRuntime ) {
			AdjustSpeedRuntime( m_LinkGameObject, fSpeedRate );
		}
		
	}

}
