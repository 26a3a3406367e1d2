/*
 * Declares a class whose only member is an empty public constructor.
 */
using UnityEngine;

public class CWInterface
{
	
	public CWInterface ()
	{
	}
	
}
