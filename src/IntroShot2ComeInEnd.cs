/*
 * Finishes the fox's come-in in the second intro shot: entering the state plays the fox's
 * footsteps, and leaving it builds the menu. The exit steps repeat the menu setup of
 * SkipIntroEnterMenu but skip its animator jumps and camera move. Both start buttons are placed on
 * scene objects, the credits spider is shown and started, the title for the screen ratio appears,
 * and an AndroidSleepTimeout object is created.
 */
using UnityEngine;

public class IntroShot2ComeInEnd : StateMachineBehaviour
{

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        FabricAudio.Instance.Play("footstepsFox");
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Reaches the Shot2 hierarchy through IntroMenuMgr.Instance, so that instance must exist
        // and StopIntroShot1 must already have built Shot2.
        RectTransform btn = GameObject.Find("Canvas_World").transform.Find("But_StartElevator") as RectTransform;
        Transform trans = IntroMenuMgr.Instance.transform.Find("Shot2/IntroAnimation_Shot2/C01_TreehouseElements/C01_TreeHouse_Switch");
        btn.gameObject.SetActive(true);
        btn.position = trans.position;

        btn = GameObject.Find("Canvas_World").transform.Find("But_StartFox") as RectTransform;
        trans = IntroMenuMgr.Instance.transform.Find("Shot2/IntroAnimation_Shot2/C01_TreehouseElements/Elevator_Anim/C09_Intro_Shot02@ComeIn/E01_LittleFox_Rig:DeformationSystem/E01_LittleFox_Rig:Root_M/E01_LittleFox_Rig:Spine1_M/E01_LittleFox_Rig:chest_G");
        btn.gameObject.SetActive(true);
        btn.position = trans.position;
		IntroMenuMgr.Instance.transform.Find("Shot2/IntroAnimation_Shot2/E05_SpiderCredits").transform.GetChild(0).gameObject.SetActive(true);
        IntroMenuMgr.Instance.transform.Find("Shot2/IntroAnimation_Shot2/E05_SpiderCredits/E05_Spider@Credits_idle").GetComponent<Animator>().SetTrigger("Start");
        IntroMenuAudio.PlayCreditsSpider();

        if (ZalviRen.RR_ScreenState.GetScreenSize() == ZalviRen.RR_ScreenState.EScreenSize._16to9)
        {
            GameObject.Find("TitlePos_16:9").transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            GameObject.Find("TitlePos_4:3").transform.GetChild(0).gameObject.SetActive(true);
        }
        GameObject go = new GameObject("AndroidSleepTimeout");
        go.AddComponent<AndroidSleepTimeout>();
    }
}
