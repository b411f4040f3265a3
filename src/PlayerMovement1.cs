/*
 * Drives a Rigidbody2D from the raw Horizontal and Vertical axes. Update stores the input in
 * moveInput. FixedUpdate turns that input into velocity, but stops the body whenever a shape cast
 * finds groundLayer colliders just ahead in that direction.
 */
using UnityEngine;

public class PlayerMovement1 : MonoBehaviour
{
    public float moveSpeed = 5f;        // 移動速度
    public LayerMask groundLayer;       // 地面のレイヤー

    private Rigidbody2D rb;             // Rigidbody2Dコンポーネント
    private Vector2 moveInput;          // 移動入力
    private Vector2 moveDirection;      // 現在の移動方向

    void Start()
    {
        rb = GetComponent<Rigidbody2D>(); // Rigidbody2Dを取得
    }

    void Update()
    {
        // 矢印キー入力を取得
        float moveX = Input.GetAxisRaw("Horizontal"); // 横方向
        float moveY = Input.GetAxisRaw("Vertical");   // 縦方向
        moveInput = new Vector2(moveX, moveY).normalized; // 正規化して斜め移動を防ぐ
    }

    void FixedUpdate()
    {
        // 現在の進行方向が壁でないかを確認
        if (!IsWallInDirection(moveInput))
        {
            rb.velocity = moveInput * moveSpeed; // Rigidbody2Dの速度を設定
        }
        else
        {
            rb.velocity = Vector2.zero; // 壁にぶつかったら停止
        }
    }

    bool IsWallInDirection(Vector2 direction)
    {
        if (direction == Vector2.zero) return false; // 入力がない場合は無視

        float checkDistance = 0.1f;
        RaycastHit2D[] hits = new RaycastHit2D[1]; // 最大1件の衝突を記録
        // Casts the body's attached colliders 0.1 units along the direction; one result slot is
        // enough because only the hit count is used.
        int hitCount = rb.Cast(direction, new ContactFilter2D() { layerMask = groundLayer, useLayerMask = true }, hits, checkDistance);

        return hitCount > 0; // 衝突があれば壁と判定
    }
}
