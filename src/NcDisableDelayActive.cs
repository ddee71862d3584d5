/*
 * Component with only an empty constructor and no other behaviour.
 */
using UnityEngine;

public class NcDisableDelayActive : MonoBehaviour
{
	public NcDisableDelayActive(){}
}
