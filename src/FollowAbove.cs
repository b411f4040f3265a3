/*
 * Each frame, eases this object toward a point heightOffset above the target, covering
 * followSpeed*deltaTime of the remaining gap, and does nothing while the target is unset.
 */
using UnityEngine;

public class FollowAbove : MonoBehaviour
{
    public Transform target; // 追従対象
    public float heightOffset = 5f; // 上に追従するオフセット距離
    public float followSpeed = 5f; // 追従の速さ

    void Update()
    {
        if (target == null) return;

        Vector3 targetPosition = new Vector3(target.position.x, target.position.y + heightOffset, target.position.z);
        transform.position = Vector3.Lerp(transform.position, targetPosition, followSpeed * Time.deltaTime);
    }
}
