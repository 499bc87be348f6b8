// Stand-in for the standard assets' Blur image effect: no renderer here, only its settings.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
	public class Blur : MonoBehaviour {
		public int iterations;
		public float blurSpread;
	}
}
