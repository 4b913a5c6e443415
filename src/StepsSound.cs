/*
 * Plays one of three footstep clips at random through a single audio source.
 */
#pragma warning disable 108
using UnityEngine;

public class StepsSound : MonoBehaviour
{
	public AudioSource SounSource;
	
	public AudioClip Step1;
	public AudioClip Step2;
	public AudioClip Step3;

	void PlayStepsSound ()
	{
		// The integer upper bound is exclusive, so this yields 1, 2 or 3.
		int StepRandom = Random.Range (1, 4);
		switch (StepRandom) {
		case 1:
			SounSource.PlayOneShot (Step1);
			break;
		case 2:
			SounSource.PlayOneShot (Step2);
			break;
		case 3:
			SounSource.PlayOneShot (Step3);
			break;
		}
	}
}
