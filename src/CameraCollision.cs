/*
 * Places the camera on a line from the target in the direction of its starting offset, and faces
 * it at the target after movement each frame. Normally the camera sits at maxDistance along that
 * line. If a ray along the line hits collisionMask, the camera moves in to the hit distance.
 */
using UnityEngine;

public class CameraCollision : MonoBehaviour
{
    public Transform target; // プレイヤー
    public float maxDistance = 5f; // カメラの最大距離
    public float minDistance = 0.5f; // カメラの最小距離
    public LayerMask collisionMask; // 衝突を判定するマスク

    /// <summary>
    /// Only the direction of this offset is used; the starting length is replaced by maxDistance,
    /// so the camera can jump on the first frame.
    /// </summary>
    private Vector3 offset;

    void Start()
    {
        // プレイヤーとカメラの初期距離を記録
        offset = transform.position - target.position;
    }

    void LateUpdate()
    {
        // カメラの理想的な位置を計算
        Vector3 desiredPosition = target.position + offset.normalized * maxDistance;

        // 衝突判定
        RaycastHit hit;
        if (Physics.Raycast(target.position, offset.normalized, out hit, maxDistance, collisionMask))
        {
            // 衝突ポイントにカメラを移動
            float adjustedDistance = Mathf.Clamp(hit.distance, minDistance, maxDistance);
            transform.position = target.position + offset.normalized * adjustedDistance;
        }
        else
        {
            // 衝突しない場合は通常位置
            transform.position = desiredPosition;
        }

        // カメラがプレイヤーを見つめるように回転
        transform.LookAt(target);
    }
}
