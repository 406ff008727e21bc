using UnityEngine;
using System.Collections;

/// <summary>
/// Loads the five level packs for levels 5 and up and keeps them across scene loads, so that
/// Game_Manager can place them in the level scene.
/// </summary>
public class CachingLoadExample : MonoBehaviour {

	public static CachingLoadExample Instance;

	// Where the packs are served from; each pack's file name is added to it.
	public string BundleURL;
	public int version;

	// Empty until its pack has arrived.
	public GameObject[] Patches = new GameObject[5];

	void Awake () {
		if (Instance == null) {
			Instance = this;
		}
		DontDestroyOnLoad (gameObject);
	}

	public void MainCall () {
		StartCoroutine (DownloadAndCache ());
	}

	/// <summary>
	/// Loads the packs one after another. A failed load is logged and leaves its slot empty.
	/// </summary>
	IEnumerator DownloadAndCache () {
		for (int a = 0; a < Patches.Length; a++) {
			using (WWW www = WWW.LoadFromCacheOrDownload (BundleURL + "Patch" + (a + 1) + ".unity3d", version)) {
				yield return www;
				if (www.error != null) {
					Debug.Log ("WWW download had an error: " + www.error);
				} else {
					AssetBundle bundle = www.assetBundle;
					Patches [a] = bundle.mainAsset as GameObject;
					bundle.Unload (false);
				}
			}
		}
	}

	void PlacePatch (int num) {
		if (Patches [num] != null) {
			Instantiate (Patches [num]);
		}
	}

	public void Patch1 () {
		PlacePatch (0);
	}

	public void Patch2 () {
		PlacePatch (1);
	}

	public void Patch3 () {
		PlacePatch (2);
	}

	public void Patch4 () {
		PlacePatch (3);
	}

	public void Patch5 () {
		PlacePatch (4);
	}
}
