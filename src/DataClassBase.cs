using UnityEngine;

/// <summary>
/// データクラスの基底
/// </summary>
public class DataClassBase : ScriptableObject {
}
