/*
 * Button handler that makes the next waiting-room load reset and show all animals.
 */
using UnityEngine;

public class EnterWaitingRoom : MonoBehaviour {
	public void Enter () {
        ManagerWaitingRoom.isShowAllAnimals = true;
	}
}
