using UnityEngine;

public class FishScript : MonoBehaviour 
{
	public Transform Player;
	
	private Animator anim;
	
	//Случайные позиции рыбешек
	public Vector3 Position1;
	 
	public Vector3 Position2;
	
	//Текущая позиция	
	public Vector3 CurrentTarget;
	
	//Рыбка испугана?
	public bool IsFishRun;
	
	private float SwimTimer;
	
	void Start () 
	{
		anim = GetComponent<Animator>();
		FishIdle();

	}
	
	void Update () 
	{
		//Рыбка испугана?
		if (IsFishRun) 
		{
			//Рыбка убегает
			FishRun();
		}
		
		//Рыбка плавает
		SwimTimer += Time.deltaTime;
		if (SwimTimer >= 100)
		{
			SwimTimer = 0;
			FishStartRun ();
		}
	}

	private void FishIdle()
	{
		anim.SetBool("InIdle", true);
		anim.Play("Idle");	
	}
	
	//Выключение анимаций и действий рыбы
	public void FishStartRun () 
	{		
		anim.SetBool("InIdle", false);
	}
	
	//Вызывается после испуга.
	//Определяем направление плавания	
	public void AfterPanik()
	{
		IsFishRun = true;
		// Exact vector equality holds only when the fish sits precisely on Position1, which
		// MoveTowards does produce on arrival.
		if (transform.position == Position1)
		{
			CurrentTarget = Position2;
		} 
		else 
		{
			CurrentTarget = Position1;
		}
	}
	
	//Рыба убегает
	private void FishRun ()
	{
		if (transform.position != CurrentTarget)
		{
			// The fish moves at 20 units per second, and arrival is detected by exact equality
			// once MoveTowards lands on the target.
			transform.position = Vector3.MoveTowards(transform.position, CurrentTarget, 20 * Time.deltaTime);
			transform.LookAt(CurrentTarget);
		}
		else 
		{
			IsFishRun = false;
			FishIdle();
		}
	}
}
