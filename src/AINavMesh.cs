/*
 * Drives one animal by NavMeshAgent. Start loads per-species stats and starts the IdelState
 * coroutine, which wanders between patrol points or heads home. Each frame, Update decides whether
 * to chase, attack or give up on the player, and syncs audio volume with the player settings. The
 * flags OneIdel and OneChange pass control between Update and IdelState. SetDamage, reached
 * through AIHelper, hurts the player and restarts the attack cooldown. Dead stops the behaviour
 * and, after 30 s, destroys the object and records its name and spawn point on PlayerController.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 动物移动
/// </summary>
public class AINavMesh : MonoBehaviour 
{

	/// <summary>
	/// IdelState picks index 0 to 3, so all four entries must be assigned.
	/// </summary>
	public UnityEngine.Transform[] targets = new UnityEngine.Transform[4];
	public Transform Spawn;
	public Transform home;
	public Transform Player;
	public Transform target;
	public NavMeshAgent agent;
	public Animator anim;
	
	public int AnimalDamage;
	
	public int AnimalHP;
	
	public int AnimalSpeed;
	
	public int AnimalDistance;
	
	public int AnimalAttackDistance;
	
	public AudioClip[] AnimalAudio  = new AudioClip[5];
	
	public AudioSource animalaudio;
	
	/// <summary>
	/// Dead clears this; while it is false, Update only keeps the volume in sync.
	/// </summary>
	private bool Alive = true;
	
	private PlayerController P;
	
	/// <summary>
	/// Cooldown length in seconds that SetDamage copies into AtackTimer.
	/// </summary>
	private float AtackTimerSize;
	
	private bool Agressive;
	
	private bool IsAtack;
	
	private bool PlayerHere;
	
	/// <summary>
	/// Limits each attack cycle to one sound: Update clears it when playing, SetDamage sets it
	/// again.
	/// </summary>
	private bool OneAudio = true;
	
	/// <summary>
	/// When true, Update starts a new IdelState. It is set again at the end of IdelState, on
	/// arrival at a point and by GoToPlayer.
	/// </summary>
	private bool OneIdel = true;
	
	/// <summary>
	/// Lets arrival at a patrol point cut the idle cycle short only once until IdelState finishes.
	/// </summary>
	private bool OneChange = true;
	
	private float TargetTimer;
	
	private float AtackTimer;
	
	/// <summary>
	/// HP at the last InitializationAnimal; any lower AnimalHP counts as hurt.
	/// </summary>
	private int FullHP;
	
	/// <summary>
	/// Once true, the animal pursues regardless of distance or aggression until
	/// InitializationAnimal clears it.
	/// </summary>
	private bool ImBeat;
			
	private void Start ()
	{
		// The player controller is found by object name; Update, SetDamage and DestroyYorself all
		// dereference P.
		P =  GameObject.Find ("FPSController").GetComponent<PlayerController>();
		InitializationAnimal ();
	    agent = GetComponent<NavMeshAgent>();
	    anim = GetComponentInChildren<Animator>();
		animalaudio = GetComponent<AudioSource>();
		// Started by name so that the string-based StopCoroutine calls in Update and GoToPlayer
		// can halt it.
		StartCoroutine("IdelState");
	}
	
	/// <summary>
	/// 初始化动物数据
	/// </summary>
	private void InitializationAnimal (){
		// Stats are picked by exact object name, so an unmatched name keeps the inspector values.
		// For example, "Monkey" gets 200 HP, 10 damage and a 2 s gap between hits.
		switch (transform.name)
		{
			case "Monkey":
				AnimalDamage = 10;
				AnimalHP = 200;
			    AnimalSpeed = 40;
			    AnimalDistance = 100;
				AnimalAttackDistance = 10;
				AtackTimerSize = 2;
			    Agressive = true;
				ImBeat = false;
			break;
			case "Crocodile":
				AnimalDamage = 30;
				AnimalHP = 600;
				AnimalSpeed = 25;
				AnimalDistance = 50;
				AnimalAttackDistance = 20;
				AtackTimerSize = 2;
				Agressive = true;
				ImBeat = false;
			break;
			case "Elefant":
				AnimalDamage = 20;
				AnimalHP = 1000;
				AnimalSpeed = 15;
				AnimalDistance = 100;
				AnimalAttackDistance = 40;
				AtackTimerSize = 1;
				Agressive = false;
				ImBeat = false;
			break;
			case "Panther":
				AnimalDamage = 40;
				AnimalHP = 500;
				AnimalSpeed = 35;
				AnimalDistance = 100;
				AnimalAttackDistance = 20;
				AtackTimerSize = 2;
				Agressive = true;
				ImBeat = false;
			break;
			case "Rhino":
				AnimalDamage = 30;
				AnimalHP = 600;
				AnimalSpeed = 20;
				AnimalDistance = 100;
				AnimalAttackDistance = 30;
				AtackTimerSize = 1;
				Agressive = true;
				ImBeat = false;
			break;
		}
		// Update calls this when the animal strays too far, so AnimalHP is restored to full and
		// ImBeat is cleared.
		FullHP = AnimalHP;
	}
				
	void Update ()
	{	
		//设置声音大小
		if (animalaudio.volume != P.PlayerInter.AnimalVolume) {
			animalaudio.volume = P.PlayerInter.AnimalVolume;		
		}
		if (Alive) {
			if (Player.tag == "Player") {
				// Being hurt within AnimalDistance makes even a non-aggressive type, such as
				// Elefant, aggressive.
				if (AnimalHP < FullHP && Vector3.Distance (transform.position, Player.position) < AnimalDistance) {
					Agressive = true;
				}
				if (AnimalHP < FullHP) {
					ImBeat = true;
				}
				//玩家靠近
				if (Vector3.Distance (transform.position, Player.position) < AnimalDistance && Agressive || ImBeat) {
					anim.speed = 1;
					PlayerHere = true;
					//玩家靠近
					if (Vector3.Distance (transform.position, Player.position) < AnimalAttackDistance) {
						target = Player;
						agent.enabled = false;
						target = null;
						transform.LookAt (Player);

						if (AtackTimer > 0) {
							AtackTimer -= Time.deltaTime;
						}
						// When the timer reaches zero an attack animation plays; SetDamage then
						// refills the timer, so state 0 holds for AtackTimerSize seconds.
						if (AtackTimer <= 0) {
							//播放声音
							if (OneAudio) {
								// The integer Random.Range excludes its maximum, so clip 1 or 2
								// plays.
								animalaudio.PlayOneShot (AnimalAudio [Random.Range (1, 3)]);
								OneAudio = false;
							}
							// Picks state 3 or 4, one of two attack animations.
							anim.SetInteger ("AnimalState", Random.Range (3, 5));
							
						} else {
							anim.SetInteger ("AnimalState", 0);
						}
						IsAtack = true;
					} else {
						agent.enabled = true;
						target = Player;

						
						// Outside attack range, CheckGoToPlayer decides whether to start the
						// chase.
						CheckGoToPlayer ();
					}
					//玩家离开
					if (Vector3.Distance (transform.position, home.position) > AnimalDistance + 50) {
						anim.SetInteger ("AnimalState", 2);
						IsAtack = false;
						PlayerHere = false;
						//恢复动物初始设置
						InitializationAnimal ();
					}
				} else 
				{
					PlayerHere = false;
				}
			}
			else 
			{
				PlayerHere = false;
			}
			// Also sends the animal home when the player is tagged "Untagged".
			if (Vector3.Distance (transform.position, home.position) > AnimalDistance + 50 || Player.tag == "Untagged") {
				target = home;
				//恢复动物初始设置
				InitializationAnimal ();
				anim.speed = 1;
				IsAtack = false;
			}
			//Search Point
			if (!PlayerHere) {
				// Within 2 units of a patrol target, the running idle cycle stops and a new one is
				// queued once.
				if (agent.enabled && agent.remainingDistance <= 2 && OneChange) {
					StopCoroutine ("IdelState");
					OneIdel = true;
					OneChange = false;
				}
				
				if (OneIdel) {
					OneIdel = false;
					StartCoroutine ("IdelState");
				}
			}
			
			// The destination is refreshed every frame so the agent follows a moving target.
			if (target != null && agent.enabled == true) {
				agent.SetDestination (target.position);
			}
		}
	}

	//Idle State
	IEnumerator IdelState ()
	{
		anim.SetInteger ("AnimalState", 1);
		// Too far from home returns it home; otherwise one of four patrol points is picked at
		// random.
		if (Vector3.Distance (transform.position, home.position) > AnimalDistance) {
			target = home;
		} else {
			int SearchTarget = Random.Range (0, 4);
			target = targets [SearchTarget];
		}
		agent.enabled = true;
		agent.speed = 3.5f;
		// The integer overload gives a whole number of seconds from 10 to 19.
		float IdelTimmer = Random.Range (10, 20);
		yield return new WaitForSeconds (IdelTimmer);
		
		anim.SetInteger ("AnimalState", 0);
		// The agent stops for a 5 s pause before Update may start the next cycle.
		agent.enabled = false;
		
		if (AnimalAudio[0] != null) {
			animalaudio.PlayOneShot(AnimalAudio[0]);
		}
		
		yield return new WaitForSeconds (5);
		
		OneIdel = true;
		OneChange = true;
	}
	
	private void CheckGoToPlayer ()
	{
		Vector3 toObject = Player.position - transform.position;
	
		// Within 50 units it always chases; farther away only if the player is less than 90
		// degrees from its forward direction.
		if (Vector3.Distance (transform.position, Player.position) < 50) {
			GoToPlayer ();
		} else if (Vector3.Angle (toObject, transform.forward) < 90) {
			GoToPlayer ();
		}
	}
	
	private void GoToPlayer ()
	{
		// The chase sound plays only when not already in state 2, so it sounds when a chase
		// starts.
		if (anim.GetInteger ("AnimalState") != 2) {
			animalaudio.PlayOneShot (AnimalAudio [3]);
		}
		StopCoroutine ("IdelState");
		// The stopped idle cycle may have been started at a patrol point, so it is allowed to
		// start again once the player has gone.
		OneIdel = true;
		target = Player;
		anim.SetInteger ("AnimalState", 2);
		// Chase uses AnimalSpeed instead of the 3.5 patrol speed.
		agent.speed = AnimalSpeed;
	}
	
	//作用伤害	
	public void SetDamage() 
	{
		// Re-arms the attack sound, hurts the player only while IsAtack is set, then restarts the
		// cooldown.
		OneAudio = true;
		if (IsAtack) 
		{
			P.ClothesDefense (AnimalDamage);
			P.SetDurabilityClothes ();
			P.PlayerInter.ShowProgress ();
		}
		AtackTimer = AtackTimerSize;
	}	
	
	public void Dead()
	{
		if (AnimalAudio[4] != null) {
			animalaudio.PlayOneShot(AnimalAudio[4]);
		}
		
		// Clearing Alive stops Update's behaviour; the "Corpse" tag marks the body.
		Alive = false;
		anim.SetInteger("AnimalState", 6);
		tag = "Corpse";
		target = null;
		agent.speed = 0;
		// All three rotation axes are frozen so the body does not tip over.
		GetComponent<Rigidbody>().constraints =   RigidbodyConstraints.FreezeRotationX |
												  RigidbodyConstraints.FreezeRotationZ |
												  RigidbodyConstraints.FreezeRotationY;		
		GetComponent<ObjectScript> ().Initialization ();
		StartCoroutine ("DestroyYorself");
	}
	
	IEnumerator DestroyYorself()
	{
		// Removed from P.Animals at once, while the name and spawn data are added only 30 s later.
		P.Animals.Remove(gameObject);

		yield return new WaitForSeconds(30);
		//把当前动物添加到数组，当打死30秒后该动物消失
		P.KdNameObject.Add(name);
		P.KdPositionObject.Add(Spawn);
		Destroy(gameObject);
	}
}
