using UnityEngine;

/// <summary>
/// Screen scaling of a button from its design size: width/height ratio, the design-width conversion, the screen
/// divisor and the height divisor. Each call overwrites the values, so read them right after it.
/// </summary>
public class guiControl
{
	public static float xval;
	public static float xdashval;
	public static float ydashval;
	public static float zval;

	public static void buttoncalculations(float buttonwidth, float buttonheight, float pageres, float minscreen)
	{
		xval = buttonwidth / buttonheight;
		xdashval = buttonwidth * minscreen / pageres;
		ydashval = minscreen / xdashval;
		zval = xval * ydashval;
	}
}
