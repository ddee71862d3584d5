/*
 * Steps the object through myBezier's points as t rises by 0.001 each frame and wraps to 0 past 1,
 * about 1000 frames a lap.
 */
using UnityEngine;

public class MyBezier : MonoBehaviour {

	//ベジェ曲線クラスのインスタンスを生成
	//制御点は必要に応じてstart以下にベクトルをしていして取る
	public Bezier myBezier;
	private float t;

	void Start () {
		myBezier = new Bezier (new Vector3 (-1,1,-1), Random.insideUnitSphere * 2, Random.insideUnitSphere * 2, new Vector3 (3,1,3));
	}

	void Update () {
		Vector3 currentPosition = myBezier.GetPointAtTime (t);
		transform.position = currentPosition;

		t += 0.001f;
		if (t > 1) {
			t = 0.0f;
		}
	}
}
