/*
 * Makes the sprite blink by changing only its alpha between 0 and 1 each frame, fading out at 4
 * per second and back in at 2 per second.
 */
using UnityEngine;

/// <summary>
/// スタート画面の透明度切り替えクラス
/// </summary>
public class StartUIAlphaChange : MonoBehaviour
{
    /// <summary>スタートスプライト</summary>
    private exSprite newSprite;
    /// <summary>変化に利用するカラー</summary>
    private Color deltaColor;
    /// <summary>最小アルファ値</summary>
    private Color minAlpha = Color.white;
    /// <summary>最大アルファ値</summary>
    private Color maxAlpha = Color.white;

	void Start () 
    {
        //スプライトを取得
        newSprite = GetComponent<exSprite>();
        //それぞれのアルファ値を取得
        minAlpha = newSprite.color;
        minAlpha.a = 0f;
        maxAlpha = newSprite.color;
        maxAlpha.a = 1f;
        //変化するカラーの設定
        deltaColor = (minAlpha - maxAlpha)*4;
	}
	
	void Update ()
    {
        //カラーの更新
        newSprite.color += deltaColor * UnityEngine.Time.deltaTime;
        //下限に達したら反転
        if (newSprite.color.a < 0f)
        {
            newSprite.color = minAlpha;
            // Fade-in runs at half that speed and takes 0.5 s; snapping to minAlpha or maxAlpha
            // first keeps alpha inside 0..1 after an overshoot.
            deltaColor = (maxAlpha - minAlpha) * 2f;
        }
        //上限に達したら反転
        else if (newSprite.color.a > 1f)
        {
            newSprite.color = maxAlpha;
            deltaColor = (minAlpha - maxAlpha) * 4f;
        }
	}
}
