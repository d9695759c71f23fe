using UnityEngine;
using System.Collections;

/// <summary>
/// Finds the player's country code for the race flags. locateUrl answers with the two-letter code.
/// </summary>
public class CountryDetection : MonoBehaviour
{
	public string locateUrl = "http://country.example/code";
	public Texture2D[] flags = new Texture2D[0];
	public bool done = false;
	public string countryCode = string.Empty;

	public IEnumerator Locate()
	{
		WWW www = new WWW(locateUrl);
		yield return www;
		if (www.error == null)
		{
			countryCode = www.text.Trim();
			print("country located " + countryCode);
		}
		else
		{
			print("country not located " + www.error);
		}
		done = true;
	}

	public Texture2D LoadFlag(string code)
	{
		foreach (Texture2D flag in flags)
		{
			if (flag && flag.name == code)
				return flag;
		}
		return null;
	}
}
