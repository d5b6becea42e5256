using UnityEngine;
using UnityEngine.UI;
/**
 * switch the sprite belong to the button
 */
public class UIButton : MonoBehaviour
{
    [SerializeField]
    private Sprite newSprite;
    [SerializeField]
    private Sprite newPresedSprite;
    /// <summary>
    /// Once set, the swap never runs again and the blinking in Update starts.
    /// </summary>
    private bool updateSprite;//the button is have update once

    private Image image;
    bool flag;
    int frameCount;
    int frameMax = 30;//frame interval when change color

    Color darkColor = new Color(200f / 255f, 200f / 255f, 200f / 255f);
    /**
     * switch the blue sprite to green button sprite 
     */
    public void SwitchButtonImage()
    {
        if (!updateSprite)
        {
            updateSprite = true;

            // This local hides the image field, though both read the same Image component.
            Image image = transform.GetComponent<Image>();
            image.sprite = newSprite;
            Button button = transform.GetComponent<Button>();
            // Highlighted and disabled reuse the normal sprite so the button looks the same in
            // those states.
            SpriteState ss=new SpriteState();
            ss.highlightedSprite=newSprite;
            ss.disabledSprite=newSprite;
            ss.pressedSprite=newPresedSprite;
            button.spriteState=ss;
        }
    }
    /**
     * change the color to light interval + dark interval,
     */
    void Update()
    {
        // No blinking until the sprite has been swapped once.
        if (!updateSprite)
            return;
        if (flag)
        {
            frameCount++;
            // With frameMax 30, each color holds 30 frames, about half a second at 60 fps; it
            // depends on frame rate, not time.
            if (frameCount >= frameMax)
            {
                image.color = Color.white;
                flag = !flag;
                frameCount = 0;
            }
        }
        else
        {
            frameCount++;
            if (frameCount >= frameMax)
            {
                image.color = darkColor;
                flag = !flag;
                frameCount = 0;
            }
        }
    }
    void Start()
    {
        image=GetComponent<Image>();

    }
}
