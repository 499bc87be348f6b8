// Stand-in for the SocialConnector share plug-in: prints what would be shared.
using System.IO;
using UnityEngine;

namespace SocialConnector {
	public static class SocialConnector {
		public static void Share (string text, string url, string textureUrl) {
			Debug.Log ("[share] " + text + " " + url + (textureUrl == null ? " no image" : " image " + new FileInfo (textureUrl).Length + " bytes"));
		}
	}
}
