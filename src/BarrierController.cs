/*
 * Builds a scrolling barrier column of six stacked copies of a sprite prefab and places it at one
 * of two fixed spots chosen by barrierType. Each frame it moves every copy upward and wraps it
 * back down, so the column looks endless.
 */
using UnityEngine;
using System.Collections.Generic;

public class BarrierController : MonoBehaviour
{
    public enum BarrierType
    {
        Red,
        Blue,
        Max,
    }

    public BarrierType barrierType;
    public GameObject prefabBarrier;
    /// <summary>
    /// Indexed by BarrierType: Red uses the first entry and Blue the second.
    /// </summary>
    private Vector3[] barrierPos = new[]
    {
        new Vector3(525, -82, 60),
        new Vector3(525, 168, 60),
    };
    private List<Transform> barrierSprite = new List<Transform>();

    // Use this for initialization
    void Start()
    {
        prefabBarrier.GetComponent<UISprite>().spriteName = barrierType == BarrierType.Blue ? "barrier_blue" : "barrier_red";
        this.transform.localPosition = barrierPos[(int)barrierType];
        for (int i = 0; i < 6; i++)
        {
            var obj = NGUITools.AddChild(this.gameObject, prefabBarrier);
            // Each copy is one unit taller than the prefab, so neighbouring tiles overlap
            // slightly.
            obj.transform.localScale = prefabBarrier.transform.localScale + Vector3.up * 1f;
            obj.transform.localPosition = new Vector3(0, prefabBarrier.transform.localScale.y * i - 0.25f, 10);
            barrierSprite.Add(obj.transform);
        }
        // Height of the six-tile stack; e.g. a tile height of 100 gives 600, so a tile that
        // reaches 605 wraps to 5.
        maxPosY = prefabBarrier.transform.localScale.y * 6;
    }
    float maxPosY;
    // Update is called once per frame
    void Update()
    {
        // Rotation and local position are forced every frame, so any change to them is undone by
        // the next Update.
        this.transform.localRotation = Quaternion.identity;
        this.transform.localPosition = barrierPos[(int)barrierType];
        foreach (var barrier in barrierSprite)
        {
            barrier.localPosition += Vector3.up * 90 * Time.deltaTime;
            if (barrier.localPosition.y >= maxPosY)
            {
                var pos = barrier.localPosition;
                pos.y -= maxPosY;
                barrier.localPosition = pos;
            }
        }
    }
}
