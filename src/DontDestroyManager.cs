using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// シーンをまたいで保持する端末情報と広告リスト
/// </summary>
public class DontDestroyManager : SingletonMonoBehaviour<DontDestroyManager> {
	public bool isiPadSize;
	/// <summary>
	/// 広告ごとの動画の重み。リストを取得しないので null のまま
	/// </summary>
	public Dictionary<string, int> adVideoDic;

	void Awake () {
		// 縦横比が 1.5 未満（iPad など）ならバナーを出さない
		isiPadSize = (float)Screen.height / Screen.width < 1.5f;
	}
}
