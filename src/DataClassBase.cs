/*
 * ScriptableObject base that gives each derived data asset a public integer DATA_VERSION field.
 */
using UnityEngine;

public class DataClassBase : ScriptableObject 
{
	public int DATA_VERSION;
	
}
