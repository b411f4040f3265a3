/*
 * Moves this object around centerObject in the horizontal plane in fixed angular steps. K starts a
 * step of +orbitAngle degrees and L a step of -orbitAngle. A new step is accepted only after the
 * current one finishes. Start takes the radius and starting angle from the initial offset, and
 * Update advances the angle and rebuilds the position from it.
 */
using UnityEngine;

public class OrbitMovement : MonoBehaviour
{
    public float orbitAngle = 90f; // 移動する角度
    public float orbitSpeed = 5f; // 移動スピード
    public Transform centerObject; // 中心とするオブジェクト

    private float radius; // 中心オブジェクトからの距離
    private float currentAngle; // 現在の角度
    private float targetAngle; // 目標角度
    private bool isRotating = false; // 移動中かどうか

    void Start()
    {
        if (centerObject == null)
        {
            Debug.LogError("中心オブジェクトが設定されていません！");
            enabled = false;
            return;
        }

        // 初期位置の計算
        Vector3 offset = transform.position - centerObject.position;
        // This is the full 3D distance, including any height difference, but UpdatePosition lays
        // it out flat in the XZ plane.
        radius = offset.magnitude; // 中心オブジェクトからの距離
        currentAngle = Mathf.Atan2(offset.z, offset.x) * Mathf.Rad2Deg; // 現在の角度
        targetAngle = currentAngle;
    }

    void Update()
    {
        // 移動中でなければ、キーでスタートを許可
        if (!isRotating)
        {
            if (Input.GetKeyDown(KeyCode.K))
            {
                RotateOrbit(orbitAngle); // 左回りに90度移動
            }
            else if (Input.GetKeyDown(KeyCode.L))
            {
                RotateOrbit(-orbitAngle); // 右回りに90度移動
            }
        }

        // 徐々に移動
        if (isRotating)
        {
            // orbitSpeed is in degrees per second, so a 90-degree step at speed 5 takes 18
            // seconds.
            currentAngle = Mathf.MoveTowards(currentAngle, targetAngle, orbitSpeed * Time.deltaTime);
            UpdatePosition();

            // 目標角度に到達したら移動終了
            if (Mathf.Abs(currentAngle - targetAngle) < 0.1f)
            {
                currentAngle = targetAngle; // 誤差を修正
                UpdatePosition();
                isRotating = false; // 移動完了
            }
        }
    }

    private void RotateOrbit(float angleDelta)
    {
        isRotating = true; // 移動開始
        targetAngle = currentAngle + angleDelta; // 回転目標角度を計算
    }

    private void UpdatePosition()
    {
        // 現在の角度を使用して新しい位置を計算
        float radian = currentAngle * Mathf.Deg2Rad;
        transform.position = new Vector3(
            centerObject.position.x + radius * Mathf.Cos(radian),
            transform.position.y, // カメラの高さを維持
            centerObject.position.z + radius * Mathf.Sin(radian)
        );
    }
}
