/*
 * Flashes a hit overlay: ShowImage enables imgAttack and raises its alpha by 0.5, capped at 1.
 * Update then fades it by 0.3 per second and disables it at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class BloodScript : MonoBehaviour {

	private const float SPEED = 0.3f;

	public Image imgAttack;

	public void ShowImage()
	{
		if(!imgAttack)
			return;

		imgAttack.enabled = true;

		Color col = imgAttack.color;
		col.a += 0.5f;
		if(col.a > 1.0f)
			col.a = 1.0f;

		imgAttack.color = col;
	}

	void Update ()
	{
		if(!imgAttack || !imgAttack.enabled)
			return;
		
		Color col = imgAttack.color;
		col.a -= Time.deltaTime * SPEED;

		if(col.a <= 0)
		{
			col.a = 0;
			imgAttack.color = col;
			imgAttack.enabled = false;
		}
		else
		{
			imgAttack.color = col;
		}
	}
}
