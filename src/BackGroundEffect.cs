/*
 * Scrolls a background piece up its local y axis at a speed randomised per instance, and jumps it
 * back to its start height once it passes the mirror of that height. Start picks the start value
 * and the step routine from moveType, and Update runs that routine unless gameBase reports that
 * effects are stopped.
 */
using UnityEngine;
using System;

public class BackGroundEffect : MonoBehaviour
{
    private float initPos;
    public Type moveType;
    public enum Type
    {
        Up,
        Right
    }
    private float delta;
    private float velo = 0.35f;
    private Action movingUpdate;
    // Use this for initialization
    void Start()
    {
        if (moveType == Type.Up)
        {
            this.initPos = this.transform.localPosition.y;
           this.movingUpdate = this.moveUp;
            // E.g. initPos -300 gives delta 600, a climb from -300 towards 300.
            delta = -initPos - initPos;
        }
        else if (moveType == Type.Right)
        {
            this.initPos = this.transform.localPosition.x;
           this.movingUpdate = this.moveUp;
        }
        this.velo += UnityEngine.Random.value * 0.25f;
    }

    // Update is called once per frame
    void Update()
    {
        if (Singleton<gameBase>.GetInstance().IsEffectStop)
        {
            return;
        }
        if (this.movingUpdate == null)
        {
            return;
        }
        this.movingUpdate();
    }

    private void moveUp()
    {
        var pos = this.transform.localPosition;
        pos.y += (delta * velo * Time.deltaTime);
        if(pos.y > -initPos)
        {
            pos.y = initPos;
        }
        this.transform.localPosition = pos;
    }
}
