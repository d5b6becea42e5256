/*
 * Plays the shared UI click sound when this element is pressed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIClickAudio : MonoBehaviour, IPointerDownHandler {

    public void OnPointerDown(PointerEventData eventData)
    {
        UIAudio.PlayClick();
    }
}
