/*
 * Ends a flea episode in one of two ways; each stops audio channel 1 and the optional flea sound,
 * then destroys this object. Update acts once its first child is active and no enabled FleaTap
 * remains below it, and then triggers "FleaReaction". The treat-tool event ends the episode
 * without that trigger, only when AnimalBase.CompleteTreatTool returns true.
 */
using UnityEngine;

public class FleaTask : MonoBehaviour
{
    [SerializeField]
    private string m_FleaAudioEvent;
    private void TreatToolComplete(TreatTool tool)
    {
        if (AnimalBase.Instance.CompleteTreatTool())
        {
            AnimalStateMachineAudio.Instance.Stop(1);
            if (!string.IsNullOrEmpty(m_FleaAudioEvent))
                FabricAudio.Instance.Stop(m_FleaAudioEvent);
            DestroyImmediate(gameObject);
        }
    }

    void OnEnable()
    {
        AnimalBase.EventOnTreatToolComplete += TreatToolComplete;
    }

    void OnDisable()
    {
        AnimalBase.EventOnTreatToolComplete -= TreatToolComplete;
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.GetChild(0).gameObject.activeSelf && transform.GetComponentsInChildren<FleaTap>().Length == 0)
        {
            AnimalStateMachineAudio.Instance.Stop(1);
            AnimalBase.Instance.SetTrigger("FleaReaction");
            if (!string.IsNullOrEmpty(m_FleaAudioEvent))
                FabricAudio.Instance.Stop(m_FleaAudioEvent);
            DestroyImmediate(gameObject);
        }
    }
}
