// Stand-in for the title's web-view banners: CloseBannerView hides them.
using UnityEngine;

public class WebViewManager : MonoBehaviour {
	public bool isBannerViewOpen = true;

	public void CloseBannerView () {
		isBannerViewOpen = false;
		Debug.Log ("[web view] banners closed");
	}
}
