/*
 * An event is a type string plus a Hashtable of arguments. CustomEvents calls the base constructor
 * with an empty type and then assigns its own, and it adds a static event name.
 */
using UnityEngine;
using System.Collections;

public class CustomEvent
{
	private string _type;
	private Hashtable _arguments = new Hashtable();
	
	public CustomEvent(string eventType="")
	{
		_type = eventType;
	}
	
	public string type
	{
		get { return _type; }
		set { _type = value; }
	}
	
	public Hashtable arguments
	{
		get { return _arguments; }
		set { _arguments = value; }
	}
}



public class CustomEvents : CustomEvent
{
	public static string event01 = "testevent";
	
	public CustomEvents(string eventtype = "") : base()
	{
		type = eventtype;
	}

	void Start()
	{
	}
}
