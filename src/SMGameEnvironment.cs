/*
 * An empty class whose only member is a constructor that does nothing.
 */
using UnityEngine;

public class SMGameEnvironment
{

	public SMGameEnvironment ()
	{
	}
}
