/*
 * Turns pointer presses on the arrow objects into static events. OnPointerDown maps the hit
 * object's name to a direction code and raises ButtonDown, OnPointerUp raises ButtonUp, and
 * ResetEvents detaches every subscriber from both events.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class ButtonEvents : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    public int MoveDirection;

    public delegate void OnButtonDown(int dir);
    public delegate void OnButtonUp();

    public static event OnButtonDown ButtonDown;
    public static event OnButtonUp ButtonUp;
  
    public void OnPointerDown(PointerEventData eventData)
    {
	// Direction codes are right 0, up 1, left 2 and down 3; a press on an object with any other
	// name raises nothing.
	switch (eventData.pointerCurrentRaycast.gameObject.name) {
        case "arrowLeft":
	    ButtonDown (2);
            break;
        case "arrowRight":
	    ButtonDown (0);
            break;
        case "arrowUp":
	    ButtonDown (1);
            break;
        case "arrowDown":
	    ButtonDown (3);
            break;
        }
    }
    
    public void OnPointerUp(PointerEventData eventData)
    {
	ButtonUp ();
    }

    public static void ResetEvents() {
	foreach (OnButtonDown i in ButtonEvents.ButtonDown.GetInvocationList()) {
    	    ButtonEvents.ButtonDown -= i;
	}
 	foreach (OnButtonUp i in ButtonEvents.ButtonUp.GetInvocationList()) {
    	    ButtonEvents.ButtonUp -= i;
	}       
    }
}
