/*
 * A record pairing an event name with a listener GameObject and a function name.
 */
using UnityEngine;

internal class EventListener
{
	public string			name;
	public GameObject		listener;
	public string			function;
}
