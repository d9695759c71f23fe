using UnityEngine;

public class RateMeListener
{
	/// <summary>
	/// Shares an image with a title and a text through the Android side.
	/// </summary>
	public static void shareNew(string imageUrl, string title, string text)
	{
		AndroidJavaClass jclass = new AndroidJavaClass("com.example.passmsg.MainActivity");
		jclass.CallStatic("shareNew", imageUrl, title, text);
	}
}
