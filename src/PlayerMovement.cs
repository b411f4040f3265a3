/*
 * Moves this object across the horizontal plane relative to cameraTransform, so forward input
 * follows the direction the camera faces.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float moveSpeed = 5f;
    public Transform cameraTransform;

    void Update()
    {
        Move();
    }

    void Move()
    {
        // キーボード入力を取得
        float moveX = Input.GetAxis("Horizontal"); // A/D または ←/→
        float moveZ = Input.GetAxis("Vertical");   // W/S または ↑/↓

        // カメラの向きを取得して移動方向を計算
        Vector3 forward = cameraTransform.forward;
        Vector3 right = cameraTransform.right;

        // 高さを無視して水平方向に移動
        forward.y = 0;
        right.y = 0;
        // Normalising after dropping y keeps speed steady when the camera tilts; a camera pointing
        // straight down would leave forward as zero.
        forward.Normalize();
        right.Normalize();

        Vector3 moveDirection = (forward * moveZ + right * moveX).normalized;

        // プレイヤーを移動
        transform.position += moveDirection * moveSpeed * Time.deltaTime;
    }
}
