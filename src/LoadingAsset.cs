/*
 * Loads a Resources asset on the given ADownload's coroutine and passes name, param and asset to
 * its loadAssetComplete; the fields hold only one load at a time.
 */
using UnityEngine;
using System.Collections;

public class LoadingAsset
{
	ADownload aScene;
	string assetName;
	string path;
	object mParam;
	public void load(string assetName, string path, object mParam, ADownload aScene){
		this.assetName = assetName;
		this.path = path;
		this.aScene = aScene;
		this.mParam = mParam;
		aScene.StartCoroutine (loadingAsset ());
	}

	IEnumerator loadingAsset(){
		ResourceRequest r = Resources.LoadAsync (path, typeof(Object));
		while (!r.isDone) {
			yield return 0;
		}
		aScene.loadAssetComplete(assetName, mParam, r.asset);
	}

    
}
