/*
 * Plays the wardrobe click sound whenever a collider tagged AudioTrigger enters this trigger.
 */
using UnityEngine;

public class WardrobeSwipeAudio : MonoBehaviour {

    #region 碰撞器效果
    void OnTriggerEnter(Collider other) {

        if (other.CompareTag("AudioTrigger")) {
            FabricAudio.Instance.Play("waredrobe/click");
        }
    }
    #endregion

}
