/*
 * Tracks hat, scarf and sock given through AnimalBase's extra-tool event, in any order. The first
 * time all three are done, it fires WardrobeHappy once. It subscribes only while enabled.
 */
using UnityEngine;

public class SpiderCold : MonoBehaviour {
	[SerializeField] GameObject m_OriginHat;

	bool m_CompleteAll = false;
	bool m_CompleteHat = false;
	bool m_CompleteScarf = false;
	bool m_CompleteSock = false;
	
	void CheckWardrobeHappy(TreatTool tool) {
		switch (tool.type) {
		case ToolType.Hat:
			m_CompleteHat = true;
			// Giving the hat also hides the hat the animal started with.
			if (m_OriginHat.activeSelf)
				m_OriginHat.SetActive(false);
			break;
		case ToolType.Scarf:
			m_CompleteScarf = true;
			break;
		case ToolType.Sock:
			m_CompleteSock = true;
			break;
		}
		if (!m_CompleteAll && m_CompleteHat && m_CompleteScarf && m_CompleteSock)   {
			AnimalBase.Instance.SetTrigger("WardrobeHappy");
			m_CompleteAll = true;
		}	
	}
	
	void OnEnable() {
		AnimalBase.EventOnExtraTool += CheckWardrobeHappy;
	}
	
	void OnDisable() {
		AnimalBase.EventOnExtraTool -= CheckWardrobeHappy;
	}
}
