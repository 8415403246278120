/*
 * Keeps a static flag that tells other code whether this panel is showing; it turns true one frame
 * after enable and false at once on disable.
 */
using UnityEngine;
using System.Collections;

public class CommonCollision : MonoBehaviour {

    static bool displayPanel;
    public static bool IsDisplay { get { return displayPanel; } }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnEnable()
    {
        StartCoroutine(OnDisplay());
    }

    IEnumerator OnDisplay()
    {
        // Because of this one-frame wait, IsDisplay still reads false during the frame the panel
        // appears.
        yield return null;
        displayPanel = true;
    }

    void OnDisable()
    {
        displayPanel = false;
    }

    static IEnumerator OffDisable()
    {
        yield return new WaitForSeconds(Time.deltaTime);
        yield return new WaitForSeconds(Time.deltaTime);
        displayPanel = false;
    }
}
