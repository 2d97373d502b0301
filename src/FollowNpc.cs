/*
 * Each frame, moves this object over the tracked object's on-screen position, measured from screen
 * centre and raised 180 units.
 */
using UnityEngine;

public class FollowNpc : MonoBehaviour {

    public Transform npc;//要跟随的3D物体
    void Update () {
        if (npc != null)
        {
            var uiPos = Camera.main.WorldToViewportPoint(npc.position);
            uiPos = new Vector2(Screen.width * (uiPos.x - 0.5f), Screen.height * (uiPos.y - 0.5f)+180);
                transform.localPosition = uiPos;
        }
     
    }
}
