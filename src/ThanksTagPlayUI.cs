using UnityEngine;

public class ThanksTagPlayUI : MonoBehaviour 
{
    public GameObject refMovePoint;

    Vector3 endPos;

	// Use this for initialization
	void Start ()
    {
        // The exit target is the starting point mirrored across x = 0, so the popup springs out on
        // the opposite side.
        endPos = refMovePoint.transform.localPosition;
        endPos.x *= -1f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void Close(GameObject button)
    {
        refMovePoint.GetComponent<SpringPosition>().target = endPos;
        refMovePoint.GetComponent<SpringPosition>().enabled = true;
        // The 0.25 s delay lets the spring slide the popup away before it is destroyed.
        Destroy(this.gameObject, 0.25f);
    }
}
