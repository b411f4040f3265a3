/*
 * After movement each frame, eases the camera toward a fixed world-space offset from the target
 * and turns it to face the target; it does nothing while the target is unset.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform target; // ターゲット（ユーザー）
    public Vector3 offset = new Vector3(0, 2, -5); // 後ろから上から
    public float followSpeed = 5f; // カメラの移動速度

    void LateUpdate()
    {
        if (target != null)
        {
            // カメラの目標位置を計算
            Vector3 desiredPosition = target.position + offset;
            // The factor followSpeed*deltaTime covers a share of the gap each frame, for example
            // 5*0.02 = 0.1.
            transform.position = Vector3.Lerp(transform.position, desiredPosition, followSpeed * Time.deltaTime);
            // カメラがターゲットを見る
            transform.LookAt(target);
        }
    }
}
