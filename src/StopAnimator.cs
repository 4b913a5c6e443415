/*
 * Disables the Animator on the same object when StopAnim is called.
 */
using UnityEngine;

public class StopAnimator : MonoBehaviour 
{
    //Остановить анимацию
    public void StopAnim()
    {
        GetComponent<Animator>().enabled = false;
    }
}
