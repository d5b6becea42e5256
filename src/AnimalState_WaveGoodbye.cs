/*
 * Ends the visit from the goodbye animation. Entry removes hints, blocks tool picking and disables
 * the new-tool button. Near the end of the clip, it freezes the animator, hides the office canvas
 * and loads the next scene.
 */
using UnityEngine;

public class AnimalState_WaveGoodbye : StateMachineBehaviour {
    private bool isAction = false;
	
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		HintListener.Instance.DestoryHint();
        ToolSelector.Instance.CanPickTool = false;

        // GameObject.Find needs this exact hierarchy path and only finds active objects; when it
        // finds nothing, the button is left as it is.
        GameObject newToolSelector = GameObject.Find("Office/D41_NewToolSelector/Shake_anim/UpDown_anim/D41_NewToolSelector_Button");

        if (newToolSelector != null)
        {
            ButtonTap button = newToolSelector.GetComponentInChildren<ButtonTap>();

            if (button != null)
            {
                button.canHit = false;
            }
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // A normalizedTime past 0.99 means the clip is nearly finished; isAction makes this block
        // run only once.
        if (!isAction && stateInfo.normalizedTime > 0.99f)
        {
            isAction = true;
            // Speed 0 holds the animator on its current pose.
            animator.speed = 0;
            ToolSelector.Instance.CanPickTool = false;
            GameObject canvasObj = GameObject.Find("Canvas_Office");

            if (canvasObj != null)
            {
                canvasObj.SetActive(false);
            }
            
            // Test runs go to the dummy page instead of the waiting room.
            if (SelectScene.JustTest)
            {
                UI_Dark_Obj.Instance.LoadScenes("F01_DummyPage", false);
            }
            else
            {
                Input.multiTouchEnabled = true;
                UI_Dark_Obj.Instance.LoadScenes(GameUtility.WaitingRoom, false);
            }

        }
    }
}
