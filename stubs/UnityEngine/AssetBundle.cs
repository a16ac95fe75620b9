// Stand-in for UnityEngine.AssetBundle and WWW: nothing is downloaded here, so no bundle ever arrives.
using System;

namespace UnityEngine {
	public class AssetBundle : Object {
		public Object mainAsset;

		public void Unload (bool unloadAllLoadedObjects) {
			mainAsset = null;
		}
	}

	public class WWW : IDisposable {
		bool told;

		public WWW (string url) {
			this.url = url;
		}

		public static WWW LoadFromCacheOrDownload (string url, int version) {
			return new WWW(url);
		}

		public string url { get; private set; }

		// The request is over at once: it failed, there being no network or files behind it.
		public bool isDone { get { return true; } }

		public string error { get { return "not available"; } }

		public AssetBundle assetBundle {
			get {
				if (!told) {
					told = true;
					Engine.Log("www: " + url + " not available");
				}
				return null;
			}
		}

		public void Dispose () {
		}
	}
}
