// Stand-in for the device's dialogs, web view, review prompt and gallery: prints each call with its values.
using System;

public class EtceteraAndroid
{
	public static void showAlert(string title, string message, string buttonTitle)
	{
		Console.WriteLine("EtceteraAndroid.showAlert(" + title + ", " + message + ", " + buttonTitle + ")");
	}

	public static void showWebView(string url)
	{
		Console.WriteLine("EtceteraAndroid.showWebView(" + url + ")");
	}

	public static void askForReview(int launchCount, int daysUntilPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazon)
	{
		Console.WriteLine("EtceteraAndroid.askForReview(" + launchCount + ", " + daysUntilPrompt + ", " + hoursBetweenPrompts + ", " + title + ", " + message + ", " + isAmazon + ")");
	}

	public static void askForReviewNow(string title, string message, bool isAmazon)
	{
		Console.WriteLine("EtceteraAndroid.askForReviewNow(" + title + ", " + message + ", " + isAmazon + ")");
	}

	public static void saveImageToGallery(string filePath, string title)
	{
		Console.WriteLine("EtceteraAndroid.saveImageToGallery(" + filePath + ", " + title + ")");
	}
}
