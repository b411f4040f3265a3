/*
 * When Space is pressed, loads the scene with the next build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpaceToNextScene : MonoBehaviour
{
    void Update()
    {
        // スペースキーが押されたかを判定
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // 現在のシーン番号を取得
            int currentSceneIndex = SceneManager.GetActiveScene().buildIndex;

            // 次のシーンがビルド設定に存在するか確認
            if (currentSceneIndex + 1 < SceneManager.sceneCountInBuildSettings)
            {
                // 次のシーンをロード
                SceneManager.LoadScene(currentSceneIndex + 1);
            }
           
        }
    }
}
