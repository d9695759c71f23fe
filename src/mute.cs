/*
 * A single static flag, mute1, shared across the program; it starts false.
 */
using UnityEngine;

public class mute
{
	public static bool mute1;
}
