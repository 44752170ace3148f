// Stand-in for the Flurry analytics service: prints each call with its values.
using System;
using System.Collections.Generic;
using System.Linq;

public class FlurryAndroid
{
	public static void onStartSession(string apiKey, bool option1, bool option2)
	{
		Console.WriteLine("FlurryAndroid.onStartSession(" + apiKey + ", " + option1 + ", " + option2 + ")");
	}

	public static void logEvent(string eventName, bool isTimed)
	{
		Console.WriteLine("FlurryAndroid.logEvent(" + eventName + ", " + isTimed + ")");
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		Console.WriteLine("FlurryAndroid.logEvent(" + eventName + ", {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}, " + isTimed + ")");
	}

	public static void endTimedEvent(string eventName)
	{
		Console.WriteLine("FlurryAndroid.endTimedEvent(" + eventName + ")");
	}

	public static void setAge(int age)
	{
		Console.WriteLine("FlurryAndroid.setAge(" + age + ")");
	}
}
