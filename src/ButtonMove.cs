using UnityEngine;

public class ButtonMove : MonoBehaviour {

	// Use this for initialization
	public Vector3 endPos = Vector3.zero;
	public iTween.EaseType easeType = iTween.EaseType.linear;
	public float timer = 1.0f;
	void Start ()
	{
		// Only y is animated. LoopType.loop jumps back to the start after each cycle; it does not
		// ping-pong.
		iTween.MoveTo(this.gameObject,iTween.Hash("y",endPos.y,"time",timer,"looptype",iTween.LoopType.loop,"easetype",easeType));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
