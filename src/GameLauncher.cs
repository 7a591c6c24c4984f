using UnityEngine;

/// <summary>
/// 游戏启动
/// </summary>
public class GameLauncher : MonoBehaviour
{
    void Start()
    {
        // 进入主场景
        UI.SceneLoader.Instance.LoadScene("main");
    }
}
