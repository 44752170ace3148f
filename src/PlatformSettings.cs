/*
 * Scene singleton that indexes the inspector-assigned PlatformInfo entries by bundle ID into a
 * static dictionary. It then selects currentPlatform from currentBundleID, so the static getters
 * work only after Awake.
 */
using UnityEngine;
using System.Collections.Generic;
public class PlatformSettings : MonoBehaviour {
	public bool _isDebug = false;
	
	public string lbFacebookLink;
	public static PlatformInfo currentPlatform;
	public static PlatformSettings _Instance;

	public string currentBundleID;
	
	public static Dictionary<string, PlatformInfo> PlatformDatas = new Dictionary<string, PlatformInfo>();

	public PlatformInfo[] platformInfo;

	void Awake ()
	{
		if( FindObjectsOfType(typeof(PlatformSettings)).Length > 1 )
		{
			Debug.Log("More than 1 Platform Setting is not allowed");
			DestroyImmediate(gameObject);
			return;
		}
		_Instance = this;
		init();
	}

	/// <summary>
	/// When a bundle ID appears twice, the first entry is kept and the later one is only logged. If
	/// currentBundleID matches no entry, the dictionary indexer throws KeyNotFoundException and
	/// currentPlatform stays unset.
	/// </summary>
	void init()
	{
		for(int i=0;i<platformInfo.Length;i++)
		{
			if(!PlatformDatas.ContainsKey(platformInfo[i].bundleID))
			{
				PlatformDatas.Add(platformInfo[i].bundleID, platformInfo[i]);
			}else
			{
				Debug.LogError("Same bundle ID: " + platformInfo[i].bundleID);
			}
		}
		currentPlatform = PlatformDatas[currentBundleID];
		
	}
	
	public static PlatformInfo GetCurrentPlatformInfo ()
	{
		return currentPlatform;
	}
	/// <summary>
	/// Throws KeyNotFoundException for an unknown bundle ID instead of returning null.
	/// </summary>
	public static PlatformInfo GetPlatformInfo (string bundleID)
	{
		return PlatformDatas[bundleID];
	}
	
	public static PlatformSettings GetInstance()
	{
		return _Instance;
	}
	
	public static InAppPurchaseInfo GetInAppPurchaseInfo(string id)
	{
		return currentPlatform.getInAppPurchaseInfo(id);
	}
}
