// The start: does the engine's part and no more. It makes the GameObject with GameManager that the
// boot scene holds, runs frames until the loading GameManager starts is over, and ends.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main()
    {
        GameObject boot = new GameObject("GameManager");
        boot.AddComponent<GameManager>();
        bool loaded = EngineLoop.RunUntil(() => Time.frameCount > 1 && EngineLoop.RunningCoroutines == 0, 600);
        Debug.Log("Player: active scene " + SceneManager.GetActiveScene().name + " after " + Time.frameCount + " frames");
        return loaded ? 0 : 1;
    }
}
