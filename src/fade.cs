/*
 * Fades a full-screen image from opaque to clear when the scene starts. When a 2D collider tagged
 * eventTagName is clicked, it fades the image back to opaque and then loads nextSceneName. The
 * Fade coroutine signals the end of a fade-out through IsFadeEnd, and Update turns that into one
 * asynchronous scene load.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class fade : MonoBehaviour
{
    public float fadeDuration = 1f;
    public string nextSceneName;
    public string eventTagName;
    public Image fadeImage;//黒画像

    bool IsFadeEnd;
    bool IsFadeOutStart;
    // Start is called before the first frame update
    void Start()
    {
        FadeIn();
    }

    // Update is called once per frame
    void Update()
    {
        //ボタンをクリックしたら
        if (Input.GetMouseButtonDown(0))
        {
            //タップ位置のコライダーを取得
            Collider2D col =
                Physics2D.OverlapPoint(
                    Camera.main.ScreenToWorldPoint(Input.mousePosition));
            // OverlapPoint returns null when no collider lies under the pointer, so such clicks do
            // nothing.
            if (col)
            {
                //当たったオブジェクトのタグが指定タグならtrue
                bool ret = col.tag.Equals(eventTagName);
                if (ret)
                {
                    FadeOut();
                }
            }
        }
        if (IsFadeEnd == true)
        {
            IsFadeEnd = false;
            // Clearing the flag first means the load is requested only once.
            SceneManager.LoadSceneAsync(nextSceneName);
        }
    }
    void FadeIn()
    {
        StartCoroutine(Fade(1, 0, false));
    }
    void FadeOut()
    {
        // One fade-out only; it takes over from the fade-in where that stands.
        if (IsFadeOutStart)
        {
            return;
        }
        IsFadeOutStart = true;
        StopAllCoroutines();
        StartCoroutine(Fade(fadeImage.color.a, 1, true));
    }
    IEnumerator Fade(float start, float end, bool IsFadeOut)
    {
        float t = 0;
        while (t < 1.0f)
        {
            // t grows by the frame's share of fadeDuration, so at 60 fps a 1-second fade takes
            // about 60 frames. Lerp clamps t, so an overshoot past 1 still yields end.
            // Time.deltaTime is scaled, so with timeScale 0 the fade does not advance.
            t += Time.deltaTime / fadeDuration;
            //Lerp(今、目標値, t 今から目標値までの間の0..0.5...1.0)
            fadeImage.color
                = new Color(fadeImage.color.r,
                            fadeImage.color.g,
                            fadeImage.color.b,
                            Mathf.Lerp(start, end, t));
            yield return null;
        }

        //最終値に合わせる
        fadeImage.color
            = new Color(fadeImage.color.r,
                        fadeImage.color.g,
                        fadeImage.color.b,
                        end);
        if (IsFadeOut == true)
        {
            IsFadeEnd = true;
        }
    }
}
