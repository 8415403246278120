using UnityEngine;

public class TrailShot : MonoBehaviour {

	private Vector3 end_pos;
	public Vector3 End_Pos{
		get{ return end_pos;}
	}

	/// <summary>
	/// This only stores the position; MoveEndPosition applies it, so the trail can be placed later,
	/// for example by an animation event.
	/// </summary>
	public void SetEndPosition(Vector3 _pos){
		end_pos = _pos;
	}

	public void MoveEndPosition(){
		this.gameObject.transform.localPosition = end_pos;
	}


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void LaserFinish(){
		Destroy(this.gameObject);
	}
}
