/*
 * Turns toward the target for lookDuration seconds, then moves straight at it until it is within
 * stopDistance, after which it stays still for good. A coroutine started in Start switches the
 * phase flags once, and Update reads them each frame to choose between turning, moving or nothing.
 */
using System.Collections;
using UnityEngine;

public class HomingObject : MonoBehaviour
{
    public Transform target; // ターゲット（ユーザ）
    public float speed = 5f; // 移動速度
    public float rotationSpeed = 5f; // 回転速度
    public float lookDuration = 1f; // 見る時間

    private bool isLooking = true;  // ターゲットを見ている間
    private bool isMoving = false;  // 移動中
    private bool isStopped = false;  // 停止したかどうか
    public float stopDistance = 0.1f; // どのくらい近づいたら止まるか

    private void Start()
    {
        // 見るフェーズをスタートして、lookDuration秒後に移動フェーズに移行
        StartCoroutine(StartMoving());
    }

    private void Update()
    {
        if (target == null || isStopped) return;

        if (isLooking)
        {
            // ターゲットに向かって徐々に向くように回転
            Quaternion lookRotation = Quaternion.LookRotation((target.position - transform.position).normalized);
            // Slerp by rotationSpeed*deltaTime eases the turn, and the facing is no longer updated
            // once the move phase starts.
            transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, rotationSpeed * Time.deltaTime);
        }
        else if (isMoving)
        {
            // ターゲットに向かって移動
            transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);

            // ターゲットに十分近くなったら停止
            if (Vector3.Distance(transform.position, target.position) <= stopDistance)
            {
                isMoving = false;
                // Nothing clears isStopped, so the object stays where it is even if the target
                // later moves away.
                isStopped = true; // 完全に停止フラグを立てる
            }
        }
    }

    private IEnumerator StartMoving()
    {
        // lookDuration秒待機してから「見る」の動作から「移動」の動作に移る
        yield return new WaitForSeconds(lookDuration);

        // 見るフェーズが終了、移動フェーズに移行
        isLooking = false;
        isMoving = true;

    }
}
