/*
 * If GameManager.Instance is null, constructs a GameManager and creates the SoundManager and
 * SdkManager objects; GameStart then runs on every Awake.
 */
using UnityEngine;

public class GameApp : MonoBehaviour
{

    private void Awake()
    {
        if (GameManager.Instance == null)
        {
            new GameManager();
            GameObject soundManager = new GameObject("SoundManager");
            soundManager.AddComponent<PlaySoundManager>();
            GameObject sdkManager = new GameObject("SdkManager");
            sdkManager.AddComponent<SDKManager>();
        }
        GameManager.Instance.GameStart();
    }
}
