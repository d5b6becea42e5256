/*
 * Scrolls the credits panel upward by 3 units per frame after a one-second pause, and loops back
 * to the start forever.
 */
using UnityEngine;
using System.Collections;

public class UICredits : MonoBehaviour {
    RectTransform credits;
    IEnumerator PlayCredits()
    {
        credits.anchoredPosition=new Vector2(0,50);
        yield return new WaitForSeconds(1f);
        while(true){
            credits.anchoredPosition+=Vector2.up*3;
            // At y 9130 or above it jumps back to 50 without yielding, so the next pass adds 3 to
            // give 53 in the same frame. The speed follows the frame rate.
            if(credits.anchoredPosition.y< 9130){
                yield return new WaitForEndOfFrame();
            }else{
                credits.anchoredPosition=new Vector2(0,50);
            }
        }
    }
    void Start () {
        credits=GameObject.Find("Canvas_Credits/Credits_UI_WithLabel").transform as RectTransform;
        StartCoroutine("PlayCredits");
    }

}
