/*
 * Static wrappers that forward Flurry analytics calls to FlurryAndroid; overloads without an
 * isTimed argument pass false, so their events are untimed.
 */
using UnityEngine;
using System.Collections.Generic;


public class FlurryController : MonoBehaviour {

	public static void startSession(string apiKey)
	{
		FlurryAndroid.onStartSession(apiKey,false,false);
	}
	
	public static void logEvent(string eventName){
		FlurryController.logEvent(eventName,false);
	}
	
	public static void logEvent(string eventName, bool isTimed)
	{
		FlurryAndroid.logEvent(eventName,isTimed);
	}
	
	public static void logEventWithParameters(string eventName,string key,string theValue)
	{
		logEventWithParameters(eventName, key, theValue,false);
	}
	
	public static void logEventWithParameters(string eventName,string key,string theValue,bool isTimed)
	{
		// Wraps the single key and value in a fresh one-entry dictionary so the
		// parameter-dictionary logEvent overload can be used.
		Dictionary<string,string> dict = new Dictionary<string, string>();
		dict[key] = theValue;
		FlurryAndroid.logEvent(eventName, dict, isTimed);
	}
	
	/// <summary>
	/// Passes the caller's dictionary straight through without copying it here.
	/// </summary>
	public static void logEventWithParameters(string eventName,Dictionary<string,string> parameters,bool isTimed)
	{
		FlurryAndroid.logEvent(eventName, parameters, isTimed);
	}
	
	/// <summary>
	/// Ends the timed event that was logged under the same name.
	/// </summary>
	public static void endTimedEvent(string eventName)
	{
		FlurryAndroid.endTimedEvent(eventName);
	}
	
	public static void endTimedEvent(string eventName,Dictionary<string,string> parameters)
	{
		FlurryAndroid.endTimedEvent(eventName);
	}
	
	
	public static void setAge(int age)
	{
		FlurryAndroid.setAge(age);
	}
	
	public static void setGender(string gender)
	{
		
	}
	
	
	
	public static void setSessionReportsOnCloseEnabled(bool sendSessionReportsOnClose)
	{
		
	}

	public static void setSessionReportsOnPauseEnabled(bool sendSessionReportsOnPause)
	{
			
	}
	
}
