/*
 * Plays the door's open and close clips in the direction stored in InWhatWay; DoorOpen turns true
 * at once on opening but false only after the close clip's length, so the triggers cannot reopen a
 * closing door.
 */
using UnityEngine;
using System.Collections;

public class OpenDoorScript : MonoBehaviour {
	public Animator DoorAnimator;
	public AnimationClip OpenDoorIn;//Время открытие по анимациям
	public AnimationClip OpenDoorOut;
	public AnimationClip CloseDoorIn;
	public AnimationClip CloseDoorOut;
	
	public bool DoorOpen=false; //Открыта ли дверь
    public string InWhatWay = "";	//В какую сторону открыта
	
	
	public void Start () 
	{
		// Replaces any Animator set in the inspector with the one on this object.
		DoorAnimator=GetComponent<Animator>();
	}
	public void OpenDoor () 
	{
		//Открытие двери в комнату
		if (InWhatWay=="In")
		{
			if (DoorAnimator!=null) 
			{
				DoorAnimator.Play("OpenDoorIn");
			}
		}
		//Открытие двери из комнаты
		else
		{
			if (DoorAnimator!=null) 
			{
				DoorAnimator.Play("OpenDoorOut");
			}
		}
        DoorOpen = true;
	}
    //Закрытие двери
	public void CloseDoor () 
	{
		//Проверка (закрытие двери в комнату
		if (InWhatWay=="In")
		{
			if (DoorAnimator!=null) 
			{
				DoorAnimator.Play("CloseDoorIn");
			}
		}
		//Проверка (закрытие двери из комнаты)
		else
		{
			if (DoorAnimator!=null) 
			{
				DoorAnimator.Play("CloseDoorOut");
			}
		}
		StartCoroutine(TimeCloseDoor());
	}
 
	IEnumerator TimeOpenDoor()
    {
		yield return new WaitForSeconds(OpenDoorIn.length);
		DoorOpen=true;
	}
	
	
	//Закрытие двери
	IEnumerator TimeCloseDoor()
    {
		// Waits for the matching close clip, then clears the direction, ready for the next
		// opening.
		yield return new WaitForSeconds(InWhatWay=="In" ? CloseDoorIn.length : CloseDoorOut.length);
        InWhatWay = "";
		DoorOpen=false;
	}
}
