using UnityEngine;

//hit判定
public class StageCollisionObjectBase : MonoBehaviour{
	
	// Use this for initialization
	void Start () 
	{
	
	}

	/// <summary>
	/// Default for subclasses that do not override it: always -1.
	/// </summary>
	public virtual float getRootObj_x()
	{
		return -1.0f;
	}
}
