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
            new GameObject("GM", typeof(GM));
            new GameObject("Plane");
            // MapManager wakes with its serialized fields set, as the scene file would give them: a 9x5 map around Plane.
            var map = new GameObject("MapManager");
            map.SetActive(false);
            var m = map.AddComponent<MapManager>();
            (m.Origin, m.PerHorizontal, m.PerVertical) = (new GameObject("Origin").transform, 9, 5);
            m.Origin.position = new Vector3(-4.5f, -2.5f);
            map.SetActive(true);
            var hinge = new GameObject("Hinge", typeof(BoxCollider2D), typeof(Hinge)) { layer = 13 };
            var body = new GameObject("Body", typeof(Spine.Unity.SkeletonAnimation), typeof(MeshRenderer));
            body.transform.SetParent(hinge.transform, false);
            // Its skeleton data as the scene holds it: a blank placeholder with the animations the unit states play.
            body.GetComponent<Spine.Unity.SkeletonAnimation>().skeletonDataAsset = Spine.Unity.SkeletonDataAsset.CreateRuntimeInstance(
                new TextAsset("BirthAction 1\nIdleAction 1\nAtkOneAction 1\nDieAction 1"), new Spine.Unity.AtlasAsset[0], true);
        });
    }
}
