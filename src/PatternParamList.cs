/*
 * Serializable data table of pattern rows, each holding a success count and one probability value
 * for each of patterns A, B and C. Param hands back the stored array itself, so callers read and
 * edit the same rows.
 */
#region usings
using System;
using UnityEngine;
#endregion

public class PatternParamList : DataClassBase 
{
	#region content
	/// <summary>
	/// Filled through Unity serialization; nothing here creates it, so Param is whatever was
	/// serialized.
	/// </summary>
	[SerializeField] private InnerClass[] m_Param;
	#endregion
	
	#region property
	/// <summary>
	/// パターンパラメータを取得.
	/// </summary>
	public InnerClass[] Param { get { return this.m_Param; } }
	#endregion
	
	#region class
	/// <summary>
	/// Dataクラスのインナークラスの基底.
	/// </summary>
	[Serializable]
	public class InnerClass
	{
		[SerializeField] private int m_Success_Count;
		[SerializeField] private int m_PATTERN_A_Probability;
		[SerializeField] private int m_PATTERN_B_Probability;
		[SerializeField] private int m_PATTERN_C_Probability;
		/// <summary>
		/// Each property reads and writes its serialized field directly, with no range check on the
		/// values.
		/// </summary>
		public int Success_Count { get { return this.m_Success_Count; } set { this.m_Success_Count = value; } }
		public int Pattern_A_Probability { get { return this.m_PATTERN_A_Probability; } set { this.m_PATTERN_A_Probability = value; } }
		public int Pattern_B_Probability { get { return this.m_PATTERN_B_Probability; } set { this.m_PATTERN_B_Probability = value; } }
		public int Pattern_C_Probability { get { return this.m_PATTERN_C_Probability; } set { this.m_PATTERN_C_Probability = value; } }
	}
	#endregion
}
