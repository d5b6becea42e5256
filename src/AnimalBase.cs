/*
 * Drives the single patient animal in the treatment scene. It keeps lists of the tools still
 * needed for treatment, for extras and for goodbye, and turns tool events into Animator triggers,
 * bools and crossfades. Tool handlers call OnGetTool when a tool is picked up, then GetTrueTool,
 * GetWrongTool or AutoDenyTool, then OnTreatTool and OnTreatToolComplete together with
 * RemoveTreatTool. CheckTreatComplete switches to the happy idle once the treatment list is empty.
 * The state field and the trigger names remembered by InitAnimationName are shared across these
 * calls, so their order matters, and static events tell other scripts when a tool is used,
 * finished or removed.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimalBase : MonoBehaviour {

    #region Define

    public static event System.Action<TreatTool> EventOnTreatTool;
	public static event System.Action<TreatTool> EventOnTreatToolComplete;

	public static event System.Action<TreatTool> EventOnExtraTool;
	public static event System.Action<TreatTool> EventOnExtraToolComplete;
	

    /// <summary>
    /// Raised by RemoveTreatTool only when the removed type was actually in the treatment list.
    /// </summary>
    public static event System.Action<ToolType> EventOnRemoveTreatTool;
    #endregion

    #region Global Field

	/// <summary>
	/// Backing field for Instance: set in Awake, cleared in OnDestroy, and filled by a scene search
	/// if it is read while empty.
	/// </summary>
	private static	AnimalBase	m_Instance			=	null;
	
    public DiseaseType          disease             =   DiseaseType.WholeInWing;
    public AnimalState          state               =   AnimalState.Idel;

    protected Animator          m_Animator          =   null;

    /// <summary>
    /// Nothing in this class assigns it, so it must be filled before CompareToTreatTool,
    /// CompleteTreatTool or RemoveTreatTool run, because they read it without a null check.
    /// </summary>
    protected List<ToolType>    treatTools          =   null;           //治疗工具
    protected List<ToolType>    extraTools          =   null;           //额外工具


    /// <summary>
    /// A null list matches no tool and counts as already complete in CompleteByebyeTool.
    /// </summary>
    protected List<ToolType>    byebyeTools         =   null;       //再见的工具

    /// <summary>
    /// Filled in Awake. OnGetTool tests the current Animator state against this list or the happy
    /// one to decide whether the animal is idling.
    /// </summary>
    private List<string>        m_WorryIdleAnim     =   null;           //担心状态Idle的姿势
    private List<string>        m_HappyIdleAnim     =   null;           //开心状态Idle的姿势


    /// <summary>
    /// Set by OnTreatToolComplete and cleared by ResetAllHappyReaction. While it is true,
    /// OnReturnTool keeps the Idle bool off and CheckTreatComplete skips the waiting-room count
    /// decrement.
    /// </summary>
    public bool                 EnterReaction       =   false;          //进入反应状态 用来判断是让他idle还是评测姿势动作
    public bool					EnterHappyIdle		=	false;
	
    /// <summary>
    /// Incremented on each successful RemoveTreatTool and used to build the trigger name "Reaction"
    /// plus this number. For example, after two removals the trigger is "Reaction2".
    /// </summary>
    public int                  happyReactionOrder  =   0;              //开心拿取工具的动作反应
    
    /// <summary>
    /// Passed on to OfficeAudioManager in Start.
    /// </summary>
    public string               bubbleName;

    #endregion

    #region Private Field

    protected string            m_PickAnim          =   null;           //工具拿起动作名字
    protected string            m_FollowAnim        =   null;           //工具拿起后的动作名字
    /// <summary>
    /// InitAnimationName sets this to the same string as m_PickAnim, so the pick clip name also
    /// serves as the trigger name.
    /// </summary>
    protected string            m_FollowToolTrigger =   null;           //用于告诉动画机应该播哪个Clip


    /// <summary>
    /// Holds the toolName of the last tool given to InitAnimationName. It is reset as a trigger on
    /// the next call so that a leftover tool trigger does not fire.
    /// </summary>
    protected string			m_ReactionToolTrigger	=	null;


    /// <summary>
    /// Set when OnGetTool arrives during a transition out of a non-idle clip. Update then waits for
    /// that transition to end before crossfading to the pick clip.
    /// </summary>
    bool						isInTransition		=	false;

    #endregion

    #region Property

    public Animator GetAnimator { get { return m_Animator; } }

    public static AnimalBase Instance
    {
        get
        {
            if (m_Instance == null)
                m_Instance = FindObjectOfType<AnimalBase>();
            return m_Instance;
        }
        set { m_Instance = value; }
    }
	
	public string ToolAnimTrigger
	{
		get{ return m_FollowToolTrigger;}
	}
    #endregion

	/// <summary>
	/// Removes every remaining treatment tool, walking backwards because RemoveTreatTool shrinks
	/// the list, then runs the completion check so the happy idle, the count and the saved order
	/// update as in a normal cure.
	/// </summary>
	public	void FastCompleteMission()
	{
		for (int i = treatTools.Count - 1 ; i > -1 ; --i)
		{
			RemoveTreatTool(treatTools[i]);
		}
		CheckTreatComplete();
	}

	
	
	
	/// <summary>
	/// Subscribed to PlayMovie.On_Finished in OnEnable. After the movie it sends the animal to
	/// idle, zooms the main camera, lowers the tool selector and destroys the skip-movie object.
	/// </summary>
	public	void	PlayMovieEnd()
	{
        m_Animator.SetTrigger("EnterIdle");
        Camera.main.GetComponent<CameraMove>().CameraZoom();
        DoctorOfficeAudio.ToolSelectorDown();
        ToolSelector.Instance.PlayDown();
        SkipMovie.Instance.HideTapCollider();
        Destroy(SkipMovie.Instance.gameObject);
	}
	
    #region Application methods

    /// <summary>
    /// Returns NUM_TOOL when the list is null or empty; otherwise the index is clamped. With three
    /// tools, index 5 yields the third tool and index -1 yields the first.
    /// </summary>
    public ToolType GetTreatToolType(int index)
    {
        if (treatTools == null || treatTools.Count == 0)
            return ToolType.NUM_TOOL;
        index = Mathf.Clamp(index, 0, treatTools.Count - 1);
        return treatTools[index];
    }

    public ToolType GetByeByeToolType(int index)
    {
        if (byebyeTools == null || byebyeTools.Count == 0)
            return ToolType.NUM_TOOL;
        index = Mathf.Clamp(index, 0, byebyeTools.Count - 1);
        return byebyeTools[index];
    }

    public bool CompareToTreatTool(ToolType type)
    {
        return treatTools.Contains(type);
    }

    public bool CompareToExtraTool(ToolType type)
    {
        if (extraTools != null)
            return extraTools.Contains(type);
        else
            return false;
    }

    public bool CompareToByebyeTool(ToolType type)
    {
        if (byebyeTools != null)
            return byebyeTools.Contains(type);
        else
            return false;
    }

    /// <summary>
    /// True once every treatment tool has been removed. Much of the code below uses this to choose
    /// happy rather than worried animations.
    /// </summary>
    public bool CompleteTreatTool()
    {
        return treatTools.Count == 0;
    }

    public bool CompleteByebyeTool()
    {
        if (byebyeTools == null)
            return true;
        return byebyeTools.Count == 0;
    }

	/// <summary>
	/// Only a type that is present counts: it bumps happyReactionOrder, removes one occurrence and
	/// raises EventOnRemoveTreatTool. An absent type returns false and changes nothing.
	/// </summary>
	public	bool	RemoveTreatTool(ToolType type)
    {
        if (!treatTools.Contains(type))
            return false;
		++happyReactionOrder;

		treatTools.Remove(type);

        if (EventOnRemoveTreatTool != null)
            EventOnRemoveTreatTool(type);
		
        return true;
    }
	
	/// <summary>
	/// Resets the tool's pick and follow animations first, even when its type is not in the list.
	/// </summary>
	public	bool	RemoveTreatTool(TreatTool tool)
    {
        tool.ResetDeafultPickAndFollowAnim();
        return RemoveTreatTool(tool.type);
    }

    public bool RemoveExtraTool(TreatTool tool)
    {
        tool.ResetDeafultPickAndFollowAnim();
        if (extraTools == null || !extraTools.Contains(tool.type))
            return false;

        extraTools.Remove(tool.type);
        return true;
    }

    public bool RemoveByebyeTool(TreatTool tool)
    {
        tool.ResetDeafultPickAndFollowAnim();
        if (byebyeTools == null || !byebyeTools.Contains(tool.type))
            return false;

        byebyeTools.Remove(tool.type);

        return true;
    }

    /// <summary>
    /// When the treatment list is empty, this turns the Idle bool off, fires HappyIdle and tries
    /// the goodbye wave. Unless JustTest is set, it also saves the next order index under the
    /// selected animal's name and under "Last" plus that name. The state ends as Cure or Idel
    /// either way.
    /// </summary>
    public void CheckTreatComplete()
	{
        if (CompleteTreatTool())
        {
            // The waiting-room count drops only when no reaction is in progress.
            if (!EnterReaction)
                ManagerWaitingRoom.CurrentAnimalNum--;

			isInTransition	=	false;
            EnterHappyIdle  =   true;
            
            m_Animator.SetBool("Idle", false);//修改Bool关掉IdleBool
			m_Animator.SetTrigger("HappyIdle");//开始播放Happy的Idle

            CheckByebyeComplete();

			if(!SelectScene.JustTest)
			{
				// With SelectAnimalCurrentIndex at 2, both keys store 3.
				AnimalOrder.SetAnimalOrder(ManagerWaitingRoom.SeletcAnimalName,ManagerWaitingRoom.SelectAnimalCurrentIndex+1);
				AnimalOrder.SetAnimalLastOrder("Last"+ManagerWaitingRoom.SeletcAnimalName,ManagerWaitingRoom.SelectAnimalCurrentIndex+1);
			}
			
        }
		state	=	(treatTools.Count == 0) ? AnimalState.Cure : AnimalState.Idel;
	}
	



    /// <summary>
    /// Waves goodbye only when both lists are done and the wardrobe is not open. FollowHappy is
    /// reset first so that it cannot fire instead of the wave.
    /// </summary>
    public void CheckByebyeComplete()
    {
        if (CompleteTreatTool() && CompleteByebyeTool() && !AnimalManager.Instance.InWardrobe)
        {
            m_Animator.ResetTrigger("FollowHappy");
            m_Animator.SetTrigger("WaveGoodbye");
        }
    }

    /// <summary>
    /// Clears the triggers left by the previous tool, then picks the happy or worried pick and
    /// follow clips depending on whether treatment is complete, and sets the state to FollowHappy
    /// or FollowWorry to match.
    /// </summary>
    protected void InitAnimationName(TreatTool tool)
    {
		if (!string.IsNullOrEmpty(m_FollowToolTrigger))
		{
			m_Animator.ResetTrigger(m_FollowToolTrigger);
		}
		
		if (!string.IsNullOrEmpty(m_ReactionToolTrigger))
		{
			m_Animator.ResetTrigger(m_ReactionToolTrigger);
		}
		
		m_ReactionToolTrigger	=	tool.toolName;
		
		
        if (CompleteTreatTool())
        {
            m_PickAnim = tool.PickHappyAnim;
            m_FollowAnim = tool.FollowHappyAnim;
			
			m_FollowToolTrigger = m_PickAnim;
			
            state = AnimalState.FollowHappy;
        }
        else
        {
            m_PickAnim = tool.PickWorryAnim;
            m_FollowAnim = tool.FollowWorryAnim;
			m_FollowToolTrigger = m_PickAnim;
            state = AnimalState.FollowWorry;
        }
    }

    /// <summary>
    /// Takes one of three paths. If an idle clip is playing, it fires the pick trigger. If a
    /// non-idle clip is in transition, it defers to Update through isInTransition. Otherwise it
    /// crossfades straight to the pick clip over 0.1 of normalized time and clears stale triggers.
    /// </summary>
    public virtual void OnGetTool(TreatTool tool)
    {
        ResetAllHappyReaction();
        AnimalLookAt.Instance.StopNotLookAt();
        InitAnimationName(tool);

        m_Animator.SetBool("Idle", false);//修改Bool关掉IdleBool
		if (CheckCurrentAnimation(CompleteTreatTool() ? m_HappyIdleAnim : m_WorryIdleAnim))//如果正在播放--开心或担心Idle
		{
			if (m_Animator.IsInTransition(0) )
			{
				AnimatorStateInfo nextAnimatorStateInfo = m_Animator.GetNextAnimatorStateInfo(0);
				// Skips the trigger when the Animator is already heading into the pick or follow
				// clip, so no extra trigger is left pending.
				if (nextAnimatorStateInfo.IsName(m_PickAnim) || nextAnimatorStateInfo.IsName(m_FollowAnim))
					return;
			}
			m_Animator.SetTrigger(m_FollowToolTrigger);
		}
		else if (m_Animator.IsInTransition(0))//如果根本没有在播放Idle
		{
			isInTransition	=	true;			
		}
		else//播放当前动画
		{
			m_Animator.CrossFade(m_PickAnim, 0.1f);//播放当前的动作
			m_Animator.ResetTrigger("ExtraToolComplete");//关掉Trigger
			m_Animator.ResetTrigger("HappyIdle");//关掉Trigger
			ResetAllHappyReaction();
		}
    }

    /// <summary>
    /// Always sets FollowWorry, whether or not treatment is complete.
    /// </summary>
    public void FollowTool()
    {
        m_Animator.SetBool("Idle", false);
        m_Animator.SetTrigger(m_FollowToolTrigger);
        state = AnimalState.FollowWorry;
    }

    /// <summary>
    /// A return after a denial only settles the state, DenyHappy to Cure and Deny to Idel, and
    /// leaves the Animator alone. Otherwise follow and treat states drop back to idle, except that
    /// after a reaction the Idle bool stays off. Any other state is left unchanged.
    /// </summary>
    public void OnReturnTool()
    {
        if (state == AnimalState.Deny || state == AnimalState.DenyHappy)
        {
            state = (state == AnimalState.DenyHappy) ? AnimalState.Cure : AnimalState.Idel;
            return;
        }
		AnimalLookAt.Instance.NotLookAt();
        switch (state)
        {
            case AnimalState.FollowWorry:
            case AnimalState.Treat:
                m_Animator.SetBool("Idle", !EnterReaction);
                state = AnimalState.Idel;
                break;

            case AnimalState.FollowHappy:
                m_Animator.SetBool("Idle", true);
                state = AnimalState.Cure;
                break;
        }
    }

    /// <summary>
    /// Moves FollowWorry to Treat and leaves every other state as it is. Pass false to keep the
    /// look-at running.
    /// </summary>
    public void GetTrueTool(bool notLookAt = true)
    {
        if (notLookAt)
			AnimalLookAt.Instance.NotLookAt();
			
        if (state == AnimalState.FollowWorry)
            state = AnimalState.Treat;
    }

    public void GetWrongTool()
    {
        if (state == AnimalState.Deny || state == AnimalState.DenyHappy)
        {
            state = (state == AnimalState.DenyHappy) ? AnimalState.Cure : AnimalState.Idel;
            return;
        }
        AnimalLookAt.Instance.NotLookAt();
        
        m_Animator.SetBool("Idle", true);//修改Bool开启Idle
        if (state == AnimalState.FollowWorry)
            state = AnimalState.Idel;
        else if (state == AnimalState.FollowHappy)
            state = AnimalState.Cure;
        
    }

    /// <summary>
    /// The Deny or DenyHappy state set here is consumed by the next OnReturnTool or GetWrongTool
    /// call.
    /// </summary>
    public void AutoDenyTool()
    {
		AnimalLookAt.Instance.NotLookAt();
        m_Animator.SetTrigger("DenyTool");
        state = CompleteTreatTool() ? AnimalState.DenyHappy : AnimalState.Deny;
        
    }

    public void Repeat()
    {
        m_Animator.SetTrigger("Repeat");
    }

    /// <summary>
    /// The tool's name is used directly as the Animator trigger.
    /// </summary>
    public void OnTreatTool(TreatTool tool)
    {
        AnimalLookAt.Instance.NotLookAt();
        m_Animator.SetTrigger(tool.toolName);
        if (EventOnTreatTool != null)
            EventOnTreatTool(tool);
    }

    /// <summary>
    /// The big success sound plays on top of the small one only when the treatment list is already
    /// empty, so RemoveTreatTool must run before this call for the last tool to count.
    /// </summary>
    public void OnTreatToolComplete(TreatTool tool)
    {
        m_Animator.ResetTrigger(m_FollowToolTrigger);
        m_Animator.SetTrigger("Reaction" + happyReactionOrder);
        EnterReaction = true;

        DoctorOfficeAudio.TreatSuccessSmall();
        
        if (CompleteTreatTool())
        {
            DoctorOfficeAudio.TreatSuccessBig();
        }

        if (EventOnTreatToolComplete != null)
            EventOnTreatToolComplete(tool);
    }

    public void OnExtraTool(TreatTool tool)
    {
        m_Animator.SetTrigger(tool.toolName);
        if (EventOnExtraTool != null)
            EventOnExtraTool(tool);
    }

    /// <summary>
    /// The tool may be null, in which case its trigger is not reset. The event still fires with
    /// null.
    /// </summary>
    public void OnExtraToolComplete(TreatTool tool)
    {
         m_Animator.ResetTrigger(m_FollowToolTrigger);
        if (tool != null)
            m_Animator.ResetTrigger(tool.toolName);
        m_Animator.SetTrigger("ExtraToolComplete");
        if (state == AnimalState.FollowWorry)
            state = AnimalState.Idel;
        else if (state == AnimalState.FollowHappy)
            state = AnimalState.Cure;
			
        if (EventOnExtraToolComplete != null)
            EventOnExtraToolComplete(tool);
    }

    /// <summary>
    /// Prefers an Apple in the scene and falls back to an ExtraApple.
    /// </summary>
    public void EatFruitsTimes()
    {
        if (FindObjectOfType<Apple>() != null)
            FindObjectOfType<Apple>().EatFruitsTimes();
        else
            FindObjectOfType<ExtraApple>().EatFruitsTimes();
    }

    public void EatAppleTimes()
    {
        FindObjectOfType<ExtraApple>().EatFruitsTimes();
    }

    public void EatAppleTreatTimes()
    {
        if (FindObjectOfType<Apple>() != null)
            FindObjectOfType<Apple>().EatFruitsTimes();
        else
            FindObjectOfType<ExtraApple>().EatFruitsTimes();
    }

    public void ResetAllHappyReaction()
    {
        EnterReaction = false;
        m_Animator.ResetTrigger("Reaction1");
        m_Animator.ResetTrigger("Reaction2");
    }

    public void SetTrigger(string name)
    {
        m_Animator.SetTrigger(name);
    }

    public void ResetTrigger(string name)
    {
        m_Animator.ResetTrigger(name);
    }

    /// <summary>
    /// True if the current state on layer 0 matches any of the names; an empty list gives false.
    /// </summary>
    public bool CheckCurrentAnimation(List<string> name)
    {
        for (int i = 0, count = name.Count; i < count; ++i)
        {
            if (m_Animator.GetCurrentAnimatorStateInfo(0).IsName(name[i]))
                return true;
        }
        return false;
    }

    public bool CheckCurrentAnimation(string name)
    {
        return m_Animator.GetCurrentAnimatorStateInfo(0).IsName(name);
    }

    /// <summary>
    /// Without a name, this tests only whether normalized time is past the threshold. With a name,
    /// the current state must also match. For example, 0.995 against the default 0.99 returns true.
    /// </summary>
    public bool CheckAnimationComplete(string name = null, float normalizedTime = 0.99f)
    {
        if ((name == null && m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime > normalizedTime) ||
            (name != null && ((CheckCurrentAnimation(name) && m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime > normalizedTime))))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns 1 when the named state is not current, so callers read it as finished.
    /// </summary>
    public float GetCurrentAnimationNormalizedTime(string name)
    {
        if (CheckCurrentAnimation(name))
            return m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
        return 1;
    }

    #region MonoBehaviour methods
    void OnEnable()
    {
        PlayMovie.On_Finished += PlayMovieEnd;
    }

    void OnDisable()
    {
        PlayMovie.On_Finished -= PlayMovieEnd;
    }
    
    /// <summary>
    /// Clearing Instance makes the lazy getter search again the next time it is read.
    /// </summary>
    void OnDestroy()
    {
        m_Animator = null;
        treatTools = null;
        extraTools = null;
        byebyeTools = null;
        m_WorryIdleAnim.Clear();
        m_WorryIdleAnim = null;
        m_HappyIdleAnim.Clear();
        m_HappyIdleAnim = null;

        Instance = null;
    }
    #endregion

    #endregion

    #region MonoBehaviour methods
    /// <summary>
    /// Builds the idle clip name lists and registers the singleton. The Animator is fetched only in
    /// Start, so Animator calls must wait until then.
    /// </summary>
    void Awake()
    {
        m_WorryIdleAnim = new List<string>();
        m_WorryIdleAnim.Add("Disease_Idle");
        m_WorryIdleAnim.Add("Disease_Show");
        m_WorryIdleAnim.Add("Disease_Show0");

        m_HappyIdleAnim = new List<string>();
        m_HappyIdleAnim.Add("HappyIdle");

        Instance = this;
    }

    void Start()
    {
        state = AnimalState.Idel;
        m_Animator = GetComponent<Animator>();
        OnStart();
        OfficeAudioManager.Instance.bubbleName = bubbleName;
    }

    /// <summary>
    /// Hook for subclasses, called after the Animator is fetched and before bubbleName is passed
    /// on.
    /// </summary>
    protected virtual void OnStart() { }
	
    void Update()
    {
		// Completes the deferred pick from OnGetTool on the first frame after the transition ends.
		if (isInTransition && 	!	m_Animator.IsInTransition(0) ) {
			m_Animator.CrossFade(m_PickAnim, 0.1f);//播放当前的动作
			m_Animator.ResetTrigger("ExtraToolComplete");//关掉Trigger
			m_Animator.ResetTrigger("HappyIdle");//关掉Trigger
			ResetAllHappyReaction();
			
			isInTransition	=	false;
		}
    }
}



#endregion
