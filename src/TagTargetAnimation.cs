/*
 * Loops a target sprite through four frames every 0.09 seconds, scaling each frame by its own size
 * times 1.75. The last frame reuses the second sprite with a negative x scale, which mirrors it.
 */
using UnityEngine;
using System.Collections.Generic;

public class TagTargetAnimation : MonoBehaviour {

    private int index, animMaxIndex;
    private float timer, animSpeed;
    private UISprite sprite;
	private List<string> animName = new List<string>();
	private List<Vector3> size = new List<Vector3>();

    void Start()
    {
        animName.Add("game_target1");
        animName.Add("game_target2");
        animName.Add("game_target3");
        animName.Add("game_target2");
        size.Add(new Vector3(39,50,1));
        size.Add(new Vector3(28,50,1));
        size.Add(new Vector3(20,50,1));
        size.Add(new Vector3(-28,50,1));
        animMaxIndex = animName.Count;
        sprite = GetComponent<UISprite>();
        animSpeed = 0.09f;
    }

    void Update()
    {
        timer += Time.deltaTime;
        if (timer > animSpeed)
        {
            // Subtracting keeps leftover time, and the modulo wraps 3 back to 0; for example, a
            // timer of 0.10 advances one frame and keeps 0.01.
            timer -= animSpeed;
            index++;
            index %= animMaxIndex;
        }
        sprite.spriteName = animName[index];
        transform.localScale = size[index] * 1.75f;
    }
}
