/*
 * Eases the target's height toward a goal that O raises and P lowers by moveAmount, leaving x and
 * z unchanged. Collision callbacks on this object set a flag while it touches something on the
 * Ground layer, and while that flag is set both input and movement are skipped.
 */
using UnityEngine;

public class SmoothYAxisMover : MonoBehaviour
{
    public Transform target; // 対象オブジェクト
    public float moveAmount = 1f; // 1回の入力でのY軸移動量
    public float speed = 2f; // 移動速度

    private float targetY; // 現在の目標Y座標
    private bool isGrounded = false; // Groundレイヤーに接触しているか

    void Start()
    {
        if (target == null)
        {
            // Without a target, the object moves itself; targetY starts at the current height, so
            // nothing moves until a key is pressed.
            target = transform; // 対象が設定されていない場合は自分を対象にする
        }

        targetY = target.position.y; // 初期Y座標を保存
    }

    void Update()
    {
        // Groundに接触しているかどうかをチェック
        if (isGrounded)
        {
            return; // Ground上にいる間は移動をスキップ
        }

        // キーボード入力の判定
        if (Input.GetKeyDown(KeyCode.O)) // 上移動
        {
            targetY += moveAmount;
        }
        if (Input.GetKeyDown(KeyCode.P)) // 下移動
        {
            targetY -= moveAmount;
        }

        // X座標とZ座標を維持し、Y座標だけをなめらかに変化
        Vector3 smoothPosition = new Vector3(
            target.position.x,
            Mathf.Lerp(target.position.y, targetY, Time.deltaTime * speed),
            target.position.z
        );

        target.position = smoothPosition;
    }

    void OnCollisionEnter(Collision collision)
    {
        // Groundレイヤーとの接触判定
        if (collision.gameObject.layer == LayerMask.NameToLayer("Ground"))
        {
            isGrounded = true; // 接触中のフラグを立てる
        }
    }

    void OnCollisionExit(Collision collision)
    {
        // Groundから離れたときのフラグをオフに
        if (collision.gameObject.layer == LayerMask.NameToLayer("Ground"))
        {
            isGrounded = false; // 離れたのでフラグをオフ
        }
    }
}
