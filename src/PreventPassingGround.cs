/*
 * Each frame, casts short rays downward and along the four world horizontal axes against
 * groundLayer. After a hit below, it eases the object to 0.1 above the hit point; after a side
 * hit, it eases the object 0.1 back.
 */
using UnityEngine;

public class PreventPassingGround : MonoBehaviour
{
    public LayerMask groundLayer; // Groundレイヤーを指定
    public float checkDistance = 0.2f; // 判定距離
    public float correctionSpeed = 10f; // 補正速度

    void Update()
    {
        // プレイヤーが地面の下に入らないように補正
        RaycastHit hit;
        if (Physics.Raycast(transform.position, Vector3.down, out hit, checkDistance, groundLayer))
        {
            Vector3 correctedPosition = transform.position;
            correctedPosition.y = hit.point.y + 0.1f; // Groundの上に押し戻す
            // The lerp covers only correctionSpeed*deltaTime of the gap each frame, for example
            // 10*0.02 = 0.2, so the correction is gradual.
            transform.position = Vector3.Lerp(transform.position, correctedPosition, Time.deltaTime * correctionSpeed);
        }

        // 横方向の補正
        PreventSidePass(Vector3.forward);
        PreventSidePass(Vector3.back);
        PreventSidePass(Vector3.left);
        PreventSidePass(Vector3.right);
    }

    void PreventSidePass(Vector3 direction)
    {
        RaycastHit hit;
        if (Physics.Raycast(transform.position, direction, out hit, checkDistance, groundLayer))
        {
            Vector3 correctedPosition = transform.position;
            correctedPosition -= direction * 0.1f; // 壁にめり込まないように戻す
            transform.position = Vector3.Lerp(transform.position, correctedPosition, Time.deltaTime * correctionSpeed);
        }
    }
}
