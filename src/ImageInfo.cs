using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// タッチ要素の画像、番号、元の位置と大きさ
/// </summary>
public class ImageInfo : MonoBehaviour {
	public Image image;
	public int number;
	public Vector3 pos;
	public Vector3 scale;

	/// <summary>
	/// iTween.ValueTo の onupdate から呼ばれる
	/// </summary>
	public void ChangeColor (Color _color) {
		image.color = _color;
	}
}
