/*
 * Static wrappers forward alert, web view, review and gallery calls to EtceteraAndroid, and
 * fallbacks log a warning and return zero where Android has no equivalent. TakeScreenShot is a
 * coroutine that requests a screenshot and then polls for the file, so the caller must run it with
 * StartCoroutine to wait for it.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class EtceteraController {
	
	public static bool applicationCanOpenUrl(string url)
	{
		return false;
	}
	
	public static IEnumerator TakeScreenShot(MonoBehaviour mono, string filename)
	{
		
		
		if(Application.isEditor)
		{
			Application.CaptureScreenshot(Application.persistentDataPath + "/" + filename);
		}
		
		else
		{
			Application.CaptureScreenshot(filename);
		}
		// On a device Unity writes a bare filename under persistentDataPath, so both branches are
		// polled at this same path.
		string path = Application.persistentDataPath + "/" + filename;
		int frame = 0;
		int framesToWaitFor = 300;
		
		// The frame budget is 300 by default, or 30 times a target rate above 15; for example, 60
		// fps gives 1800 frames, about 30 seconds.
		if(Application.targetFrameRate>15)
		{
			framesToWaitFor = 30 * Application.targetFrameRate;
		}
		
        while (!File.Exists(path) && frame < framesToWaitFor) {
            yield return null;
			frame++;
		}
        
		// Runs whether or not the file appeared within the budget; the coroutine reports neither
		// outcome.
		yield return new WaitForSeconds(0.5f);
	}
	
	public static void ShowAlertWithTitleMessageAndButton( string title, string message, string buttonTitle )
	{
		EtceteraAndroid.showAlert( title, message, buttonTitle );
	}
	
	public static void ShowAlertWithTitleMessageAndButtons_IOS( string title, string message, string[] buttons )
	{
	}

	public static void ShowWebPage( string url, bool showControls )
	{
		EtceteraAndroid.showWebView( url );
	}

	public static void AskForReview( int launchCount, int hoursBetweenPrompts, string title, string message, string iTunesAppId ,bool isAmazon=false)
	{
		EtceteraAndroid.askForReview( launchCount, 0, hoursBetweenPrompts, title, message, isAmazon );
	}
	
	public static void AskForReview(string title, string message, string iTunesAppId,bool isAmazon=false)
	{
		EtceteraAndroid.askForReviewNow(title,message,isAmazon);
	}
	
	public static Vector2 GetImageSize( string filePath )
	{
		Debug.LogWarning( "GetImageSize is not available for Android" );
		
		return Vector2.zero;
	}

	
	public static void SaveImageToPhotoAlbum( string filePath, string titleForAndroid = "" )
	{
		EtceteraAndroid.saveImageToGallery( filePath, titleForAndroid );
	}
	
	public static int GetBadgeCount()
	{
		Debug.LogWarning( "GetBadgeCount is not available for Android" );
		
		return 0;
	}
	
	public static void SetBadgeCount( int badgeCount )
	{
		Debug.LogWarning( "SetBadgeCount is not available for Android" );
	}
	
}
