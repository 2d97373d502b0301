/*
 * Tilts a UI element with DOTween as the pointer drags across it and eases it back flat when the
 * drag ends. A press records the start point, each drag step turns the offset from it into clamped
 * X and Y tilts, and ending a drag or pausing clears that point.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class UIRotation : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IEndDragHandler {
    public Vector2 recordPos = new Vector2(0f, 0f);
    /// <summary>
    /// Tilt limit in degrees; the integer division value / 3 gives a 5-pixel threshold.
    /// </summary>
    int value = 15;

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }

    void OnApplicationFocus(bool focus) {
    }

    private void OnApplicationPause(bool pause) {
        recordPos = new Vector2(0, 0);
        gameObject.transform.DOLocalRotateQuaternion(Quaternion.Euler(0, 0, 0), 0);
    }

    public void OnPointerDown(PointerEventData eventData) {
        recordPos = eventData.position;
    }

    public void OnPointerUp(PointerEventData eventData) {
    }

    public void OnEndDrag(PointerEventData eventData) {
        recordPos = new Vector2(0, 0);
        gameObject.transform.DOLocalRotateQuaternion(Quaternion.Euler(0, 0, 0), 0.5f).SetEase(Ease.OutBack);
    }

    public void OnDrag(PointerEventData eventData) {
        if (eventData.lastPress != null)
            return;
        // Rotates once the pointer leaves a 5-pixel radius, or when no start point is recorded.
        if (Vector3.Distance(recordPos, eventData.position) > value / 3 || recordPos.x == 0 && recordPos.y == 0) {
            // Example: a pointer 100 px right of the press gives -25, which is clamped to -15.
            float x = (recordPos.x - eventData.position.x) * 0.25f;
            if (x > value)
                x = value;
            else if (x < -value)
                x = -value;

            float y = (recordPos.y - eventData.position.y) * 0.25f;
            if (y > value)
                y = value;
            else if (y < -value)
                y = -value;
            // Vertical offset tilts around X, horizontal offset around Y.
            gameObject.transform.DOLocalRotateQuaternion(Quaternion.Euler(y, x, 0f), 0.1f);
        }
    }
}
