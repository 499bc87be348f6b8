/*
 * With no T present, Instance is null and every call searches again; with several,
 * FindObjectOfType picks one.
 */
using UnityEngine;

/// <summary>
/// シーン上の唯一のコンポーネントを返す。破棄されたら（シーン切替後など）探し直す
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {
	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = (T)FindObjectOfType (typeof(T));
			}
			return instance;
		}
	}
}
