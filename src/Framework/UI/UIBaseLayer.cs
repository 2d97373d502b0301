/*
 * Holds one shared UIBaseLayer, created when the type is first initialized.
 */
using UnityEngine;

namespace Framework.UI
{
    public class UIBaseLayer : UILayer
    {
        public static readonly UIBaseLayer instance = new UIBaseLayer();
    }
}
