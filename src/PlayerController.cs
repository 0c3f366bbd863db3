/*
 * Moves the object sideways to follow the mouse, keeping its own y and z, and ignores mouse
 * positions past the screen's horizontal edges.
 */
using UnityEngine;



/// <summary>
/// プラ用ーコントローラー コントローラー　複数のスクリプトの集まり　Cカメラ　Cプラ用ー Enameyでプレーヤーステータスなど
/// </summary>
public class PlayerController : MonoBehaviour
{
    private Rigidbody myRigidbody;
    private float posWallR;

    /// <summary>
    /// プレーヤーの物理エンジン取得、カメラの幅
    /// </summary>
    private void Start()
    {

        // This is the world x of the right screen edge, and the left bound is taken as its
        // negative.
        posWallR = Camera.main.
                    ScreenToWorldPoint(new Vector2(Screen.width, 0)).x;
        myRigidbody = GetComponent<Rigidbody>();
    }


    private void Update()
    {
        // マウスのポジションを取得し、カメラで追跡
        Vector3 mousePos = Input.mousePosition;
        Vector3 pos = Camera.main.ScreenToWorldPoint(mousePos);
        // The bounds are strict, so a mouse outside them leaves the object where it was rather
        // than clamping it.
        if(posWallR > pos.x && -posWallR < pos.x)
        {
            pos.y = transform.position.y;
            pos.z = transform.position.z;
            transform.position = pos;
        }

    }

}
