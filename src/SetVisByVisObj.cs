/*
 * Shows or hides a paired object depending on this object's local height. The pair is the assigned
 * target, or an object found by this object's name with a _VIS, _Vis or _vis suffix removed.
 */
using UnityEngine;

public class SetVisByVisObj : MonoBehaviour {
	
	public	GameObject target	=	null;
	
	string targetName;
	
	void Awake()
	{
		if (target != null) return;
		
		target = GameObject.Find(gameObject.name.Replace("_VIS", string.Empty));
		// Comparing with gameObject catches names that lack this suffix, where Replace leaves the
		// name unchanged and Find returns this object itself.
		if (!target || target == gameObject)	
			target = GameObject.Find(gameObject.name.Replace("_Vis", string.Empty));
		if (!target || target == gameObject)	
			target = GameObject.Find(gameObject.name.Replace("_vis", string.Empty));
		
		if (target != null) {
			targetName = target.name;
			for (var i=0; i < targetName.Length; i++)
				if (targetName[i] == ':')
					targetName.Remove(0, i+1);
		}
	}

	void Update () {
		if (target != null)
	    	if (transform.localPosition.y > 0.5f) {
			
			try {
				target.SetActive (true);
			} catch (System.Exception) {} 
				
		    }
		else {
			
		try {
				target.SetActive (false);
			} catch (System.Exception) {} 
			
			}
	}
}
