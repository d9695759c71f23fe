using UnityEngine;
using System.Globalization;

public class MironoUtils
{
	/// <summary>
	/// Reads back a Vector3 from its ToString form "(x, y, z)", as the sync_ and end_ messages carry positions.
	/// </summary>
	public static Vector3 getVector3(string str)
	{
		string[] parts = str.Trim('(', ')', ' ').Split(',');
		return new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture));
	}
}
