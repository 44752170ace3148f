/*
 * Forwards openURL to a native OpenURL function linked into the player, and exposes the most
 * recently awakened instance through GetInstance.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class NativeCallController : MonoBehaviour {
	[DllImport("__Internal")]
	public static extern string OpenURL(string url);
	
	private static NativeCallController _Instance;
	
	void Awake(){
		_Instance=this;
	}
	
	public static NativeCallController GetInstance(){
		return _Instance;
	}
	
	public void openURL(string url){
		OpenURL(url);
	}
}
