/*
 * Shows the shared marker from P.ChooseIcon on this icon: ImOn activates it, moves it here and
 * reparents it under this transform.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

public class IconOnGameScript : MonoBehaviour
{
    public PlayerController P;
	public int SlotIndex;
	private Color OldColor;
	public void ImOn()
	{
		GameObject Ch=P.ChooseIcon;
		Ch.SetActive(true);
        Ch.transform.position = transform.position;
		Ch.transform.SetParent(transform);
	}
	public void ImOut()
	{
	}
}
