// Scene files are not written: each scene the code names is a short builder of just the objects the code finds or
// binds, registered with the stand-in SceneManager, which runs it when the code loads that scene.
using UnityEngine;
using UnityEngine.SceneManagement;

static class Scenes
{
    public static void Register()
    {
        SceneManager.Register("main", () =>
        {
            new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
            new GameObject("Canvas", typeof(Canvas));
        });
        SceneManager.Register("battle", () =>
        {
            new GameObject("BattleCamera", typeof(Camera)).tag = "MainCamera";
            new GameObject("Canvas", typeof(Canvas));
            new GameObject("Plane");
        });
    }
}
