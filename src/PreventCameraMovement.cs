/*
 * Disables camera movement through GameManager while a pointer is held down on this object, and
 * enables it again when the pointer is released.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PreventCameraMovement : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        GameManager.DisableCameraMovement();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        GameManager.EnableCameraMovement();
    }
}
