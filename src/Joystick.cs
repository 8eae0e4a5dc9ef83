/*
 * The base of the on-screen joysticks. A drag turns the pointer's offset from the background's centre,
 * divided by the radius, into Horizontal and Vertical, kept within the unit circle. A pointer down is a
 * first drag, and a pointer up sets the input back to zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour
{
    public float Horizontal { get { return input.x; } }
    public float Vertical { get { return input.y; } }

    public RectTransform background;

    private RectTransform baseRect;
    // The joysticks lie on a screen-space canvas, which has no camera.
    private Camera cam;
    private Vector2 input = Vector2.zero;

    protected virtual void Start(){
        baseRect = GetComponent<RectTransform>();
    }

    public virtual void OnPointerDown(PointerEventData eventData){
        OnDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData){
        Vector2 position = background.position;
        Vector2 radius = background.sizeDelta / 2;
        input = (eventData.position - position) / radius;
        HandleInput(input.magnitude, input.normalized, radius, cam);
    }

    protected virtual void HandleInput(float magnitude, Vector2 normalised, Vector2 radius, Camera cam){
        if(magnitude > 1)
            input = normalised;
    }

    public virtual void OnPointerUp(PointerEventData eventData){
        input = Vector2.zero;
    }

    protected Vector2 ScreenPointToAnchoredPosition(Vector2 screenPosition){
        return screenPosition - (Vector2)baseRect.position;
    }
}
