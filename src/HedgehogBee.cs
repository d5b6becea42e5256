/*
 * Keeps a bee object's first child hidden from Awake until Byebye shows it and fires the
 * Animator's Action trigger.
 */
using UnityEngine;

/// <summary>
/// 刺猬蜜蜂控制
/// </summary>
public class HedgehogBee : MonoBehaviour
{
	private static HedgehogBee m_Instance;
	public static HedgehogBee Instance
	{
		get
		{
			// Falls back to a scene search when no instance registered or it was destroyed.
			if(!m_Instance)
			{
				m_Instance = GameObject.FindObjectOfType<HedgehogBee>();
			}
			
			return m_Instance;
		}
		
		set{m_Instance = value;}
	}
	
	public void Byebye()
	{
		this.transform.GetChild(0).gameObject.SetActive(true);
		
		this.GetComponent<Animator>().SetTrigger("Action");
	}
	
	private void OnDestroy()
	{
		Instance = null;	
	}
	
	// Use this for initialization
	void Awake () 
	{
		Instance = this;
		
		//蜜蜂药物
		this.transform.GetChild(0).gameObject.SetActive(false);
	}
}
