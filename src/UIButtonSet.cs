/*
 * Swaps the button's sprite and sprite states once the animal reports its treatment tools
 * complete. This is checked each time a tool finishes or a tool touch starts. After a successful
 * swap the component destroys itself, which unhooks both handlers through OnDisable. The static
 * Instance points at the live component and is cleared on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButtonSet : MonoBehaviour
{

    public static UIButtonSet Instance;
    [SerializeField]
    private Sprite newSprite;
    [SerializeField]
    private Sprite newPresedSprite;
    private bool updateSprite;
    /**
     * switch the sprite to the button
     */
    public void SwitchButtonImage()
    {
        // CompleteTreatTool is asked again on every event. The updateSprite flag blocks a second
        // swap in the same frame, because Destroy only takes effect at the end of the frame.
        if (!updateSprite && AnimalBase.Instance.CompleteTreatTool())
        {
            updateSprite = true;

            Image image = transform.GetComponent<Image>();
            image.sprite = newSprite;
            Button button = transform.GetComponent<Button>();
            // The highlighted and disabled states reuse the normal sprite; only the pressed state
            // has its own.
            SpriteState ss=new SpriteState();
            ss.highlightedSprite=newSprite;
            ss.disabledSprite=newSprite;
            ss.pressedSprite=newPresedSprite;
            button.spriteState=ss;

            Destroy(this);
        }
    }
    private void OnTreatToolComplete(TreatTool tool)
    {
        SwitchButtonImage();
    }
    private void OnTouchStart(TreatTool tool)
    {
        SwitchButtonImage();
    }
    private void OnEnable()
    {
        AnimalBase.EventOnTreatToolComplete += OnTreatToolComplete;
        TreatTool.EventOnTouchStart += OnTouchStart;

    }
    private void OnDisable()
    {
        AnimalBase.EventOnTreatToolComplete -= OnTreatToolComplete;
        TreatTool.EventOnTouchStart -= OnTouchStart;

    }
    private void OnDestroy()
    {
        Instance = null;
    }
    private void Awake()
    {
        Instance = this;
    }
}
