/*
 * On click, hides the Placeholder child of this object. Depending on the grandparent's name, it
 * first re-shows the placeholders of that form's input fields. LoginView, Register and
 * BingingAccount each list their own field paths, and any other grandparent only gets this
 * object's placeholder hidden. Because the hide runs last, the clicked field's placeholder ends
 * hidden even when it is one of the paths re-shown above.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InputOnClick : MonoBehaviour, IPointerClickHandler {

    public void OnPointerClick(PointerEventData eventData)
    {
        if (transform.parent.parent.name.Equals("LoginView"))
        {
            // Paths are searched under the grandparent; if one is missing, Find returns null and
            // the access throws.
            if (!transform.parent.parent.Find("Accound/InputField/Placeholder").gameObject.activeSelf)
            {
                transform.parent.parent.Find("Accound/InputField/Placeholder").gameObject.SetActive(true);
            }

            if (!transform.parent.parent.Find("Pwd/InputField/Placeholder").gameObject.activeSelf)
            {
                transform.parent.parent.Find("Pwd/InputField/Placeholder").gameObject.SetActive(true);
            }

        }
        // Register and BingingAccount use the same three field paths.
        if (transform.parent.parent.name.Equals("Register"))
        {
            if (!transform.parent.parent.Find("Account/InputField/Placeholder").gameObject.activeSelf)
            {
                transform.parent.parent.Find("Account/InputField/Placeholder").gameObject.SetActive(true);
            }

            if (!transform.parent.parent.Find("Password/InputField/Placeholder").gameObject.activeSelf)
            {
                transform.parent.parent.Find("Password/InputField/Placeholder").gameObject.SetActive(true);
            }
            if (!transform.parent.parent.Find("Confirm/InputField/Placeholder").gameObject.activeSelf)
            {
                transform.parent.parent.Find("Confirm/InputField/Placeholder").gameObject.SetActive(true);
            }

        }
        if (transform.parent.parent.name.Equals("BingingAccount"))
        {
            if (!transform.parent.parent.Find("Account/InputField/Placeholder").gameObject.activeSelf)
            {
                transform.parent.parent.Find("Account/InputField/Placeholder").gameObject.SetActive(true);
            }

            if (!transform.parent.parent.Find("Password/InputField/Placeholder").gameObject.activeSelf)
            {
                transform.parent.parent.Find("Password/InputField/Placeholder").gameObject.SetActive(true);
            }
            if (!transform.parent.parent.Find("Confirm/InputField/Placeholder").gameObject.activeSelf)
            {
                transform.parent.parent.Find("Confirm/InputField/Placeholder").gameObject.SetActive(true);
            }
        }

        // Runs for every grandparent name, including names matched by none of the blocks above.
        transform.Find("Placeholder").gameObject.SetActive(false);
    }


}
