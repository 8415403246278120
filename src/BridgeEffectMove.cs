/*
 * Slides an effect left by a fixed per-frame step and destroys it once it passes x = -400.
 */
using UnityEngine;

public class BridgeEffectMove : MonoBehaviour
{

    private Vector3 goalPos;
    private Vector3 deltaMove;

    // Use this for initialization
	void Start ()
    {
        goalPos = this.transform.localPosition;
        goalPos.x = -400;
        // The step covers the distance in targetFrameRate frames; e.g. x 200 at 60 gives -9.9 per
        // frame.
        deltaMove = (goalPos - this.transform.localPosition) / Application.targetFrameRate * 0.99f;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(this.transform.localPosition.x < -400)
        {
            Destroy(this.gameObject);
        }
        this.transform.localPosition = this.transform.localPosition + deltaMove;
	}
}
