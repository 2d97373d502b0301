using UnityEngine;
using UnityEngine.UI;

namespace LuaFramework
{
    /// <summary>
    /// Object helpers for Lua: local position and scale, RectTransform size, image texture.
    /// </summary>
    public class LuaUtil
    {
        public static void SetPosition(GameObject go, float x, float y, float z)
        {
            go.transform.localPosition = new Vector3(x, y, z);
        }

        public static void SetScale(GameObject go, float x, float y, float z)
        {
            go.transform.localScale = new Vector3(x, y, z);
        }

        public static void SetSize(GameObject go, float width, float height)
        {
            go.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        }

        /// <summary>
        /// Puts the picture at path on the object's Image: a local file when isLocal is not 0, else a url.
        /// </summary>
        public static void SetTexture(GameObject go, string path, int isLocal)
        {
            AppFacade.resourceManager.LoadPhotoTexture(path, go.GetComponent<Image>(), isLocal != 0);
        }

        /// <summary>
        /// "width,height" of the RectTransform.
        /// </summary>
        public static string GetSize(GameObject go)
        {
            Vector2 size = go.GetComponent<RectTransform>().sizeDelta;
            return size.x + "," + size.y;
        }
    }
}
