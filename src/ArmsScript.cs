/*
 * Controls the first-person arms. PlayerAnimation maps an action name and the held item's
 * AnimationType to Animator states and records State. Update reads State and the player's water
 * flags to time footstep sounds. OnArm equips an item by icon name, turning on one Predmet and
 * setting AnimationType; OutArm and Deactive put it away again. The After* methods return the arms
 * to idle. AfterAttack applies weapon damage to P.CurrentEnemy and spends arrows. CanHit and the
 * KdHit coroutine limit attack rate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Игрок в руках
/// </summary>
public class ArmsScript : MonoBehaviour {
	
	public FirstPersonController FPS;
	/// <summary>
	/// OnArm uses indices 0 to 11, so at least twelve entries are required.
	/// </summary>
	public GameObject [] Predmet;
	public PlayerController P;
	/// <summary>
	/// Read by Update for footsteps and by SoundKirck to pick a sound.
	/// </summary>
	public string State;
	public Animator Anim;	
	/// <summary>
	/// AfterAttack applies damage only while this is true, then clears it.
	/// </summary>
	public bool InAttack;
	public Animation UsialHit;
	/// <summary>
	/// Shown when the bow shoots; OnArm and AfterAttack2 hide it.
	/// </summary>
	public GameObject Arrow;
	
	//Авдио игрока
	public AudioClip Step1;
	public AudioClip Step2;
	public AudioClip WaterStep1;
	public AudioClip WaterStep2;
	public AudioClip get;
	public AudioClip getOnHand;
	public AudioClip OpenBottle;
	public AudioClip GetBottle;
	public AudioClip kirck;
	public AudioClip GetCorpse;
	public AudioClip GetTree;
	public AudioClip GetLeaf;
	public AudioClip GetCraft;
	public AudioClip buttonSnd;
	public AudioClip attack1;
	public AudioClip attack2;
	public AudioClip attackPike;
	public AudioClip attackArrow;
	public AudioClip eat1;
	public AudioClip eat2;
	public AudioClip UnderWater;
	public AudioClip OutWater;
	public AudioClip Jump;
	public AudioClip Ground;
	public AudioClip Bird;
	public AudioSource SoundSource;
	public AudioSource UnderWaterSource;			
	
	//Текст предмета в руках
	private string CurrentPredmet = string.Empty;
	
	//Тип анимации
	private string AnimationType = string.Empty;
	/// <summary>
	/// Shared by run and walk: seconds since the last step sound.
	/// </summary>
	private float Timer;
	private float KdTimer;
	private float KdTimerRun;
	/// <summary>
	/// Weapon and pike attacks clear this. KdHit after 2 s, AfterAttack2 or a new OnArm restores
	/// it.
	/// </summary>
	private bool CanHit = true;
	
	//обьект с которым взаимодействуем
	private List<AINavMesh> ReturnColor = new List<AINavMesh>(); 
	
	void Start () 
	{
		// Start overwrites any Anim and SoundSource assigned in the inspector.
		Anim = GetComponent<Animator>();
		SoundSource = GetComponent<AudioSource>();
	}
	
	void Update () 
	{		
		//Play Run Sound		
		if (State == "run")
		{
			Timer += Time.deltaTime;
			
			//Если находимся в воде
			if (P.InSeaWater || P.InFreshWater)
			{					
				// Steps are spaced 3 s in water and 0.4 s on land.
				KdTimerRun = 3;
			} 
			else 
			{
				KdTimerRun = 0.4f;
			}
			
			if (Timer > KdTimerRun)
			{
				if (P.InSeaWater || P.InFreshWater)
				{
					SoundSource.PlayOneShot(UnderWater);
				} 
				else 
				{
					// Random.Range(0,2) returns 0 or 1, picking one of two step clips.
					int a = Random.Range(0,2);
					switch (a)
					{
						case 0:
							SoundSource.PlayOneShot(Step1);
						break;
						case 1:
							SoundSource.PlayOneShot(Step2);
						break;
					}
				}
				// Resetting to zero drops the time past the interval, so steps come slightly
				// slower than the interval.
				Timer = 0;
			} 		
		}
		
		//////////////////////
		if (State == "walk")
		{
			Timer += Time.deltaTime;
			if (P.InSeaWater || P.InFreshWater)
			{					
				// Walking spaces steps 4 s in water and 0.8 s on land.
				KdTimer = 4;
			} 
			else 
			{
				KdTimer = 0.8f;
			}			
			if (Timer > KdTimer)
			{
				// PlayerInWater without either water flag plays splashes; a water flag plays the
				// underwater sound.
				if (P.PlayerInWater && !P.InSeaWater && !P.InFreshWater)
				{
					print ("!!!!");
					int a = Random.Range(0,2);
					switch (a)
					{
						case 0:
							SoundSource.PlayOneShot(WaterStep1);
						break;
						case 1:
							SoundSource.PlayOneShot(WaterStep2);
						break;
					}
				}
				else if (P.InSeaWater || P.InFreshWater)
				{
					SoundSource.PlayOneShot(UnderWater);
				}
				else 
				{
					int a = Random.Range(0,2);
					switch (a)
					{
						case 0:
							SoundSource.PlayOneShot(Step1);
						break;
						case 1:
							SoundSource.PlayOneShot(Step2);
						break;
					}
				}
				Timer = 0;
			} 		
		}
	}
	//Управление анимациями
	public void PlayerAnimation (string name) 
	{
		//Мы на строении
		if (P.OnBuilding) 
		{
			//Проверка на статус
			if (State != string.Empty) 
			{
				OutArm ();
			}
			State = string.Empty;
			Anim.Play ("BottomArm");
		} 
		else 
		{
			// The name chooses the action and AnimationType chooses the item variant of it.
			switch (name) {
			case "idle":
			//Мы плаваем
				if (P.PlayerSwim) 
				{
					Anim.Play ("NoArms");
				}
				else 
				{					
					switch (AnimationType)
					{
						case "boutle":
							Anim.Play ("idle bottle");
						break;
						case "weapon":
							Anim.Play ("idle weapon");
						break;
						case "pike":
							Anim.Play ("idle spear");
						break;
						case "bow":
							Anim.Play ("bow idle");
						break;
						case "NoArm":
							Anim.Play ("NoArms");
						break;
						default:
							Anim.Play ("idle");
						break;
					}
				}
				State = "idle";					
				break;
			case "run":					
				switch (AnimationType)
				{
					case "boutle":
						Anim.Play ("run bottle");
					break;
					case "weapon":
						Anim.Play ("run weapon");
					break;
					case "pike":
						Anim.Play ("spear run");
					break;
					case "bow":
						Anim.Play ("bow run");
					break;
					default:
						Anim.Play ("run");
					break;
				}
				State = "run";
				break;
			case "walk":					
				switch (AnimationType)
				{
					case "boutle":
						Anim.Play ("walk bottle");
					break;
					case "weapon":
						Anim.Play ("walk weapon");
					break;
					case "pike":
						Anim.Play ("spear walk");
					break;
					case "bow":
						Anim.Play ("bow walk");
					break;
					default:
						Anim.Play ("walk");
					break;
				}
					
				//Проверка на под водой это или нет					
				if (P.PlayerInWater && !P.InSeaWater && !P.InFreshWater) 
				{
					SoundSource.PlayOneShot (WaterStep1); 
				} 
				else 
				{
					if (!P.PlayerInWater) 
					{
						SoundSource.PlayOneShot (Step1); 
					}
				}
				State = "walk";
				break;
			case "drink water":
				Anim.Play ("drink water");
				// "water" has no branch in Update, so no footsteps play while drinking.
				State = "water";
				break;
			case "get water":
				Anim.Play ("get water");
				State = "water";
				break;					
			//Атака
			case "attack1":
				// Only weapon, pike and bow attack; bare hands or a bottle only set State to
				// "hit".
				switch (AnimationType)
				{
					//Атакуем оружием
					case "weapon":
					//Атакуем оружием
						if (CanHit) 
						{
							CanHit = false;
							int a = Random.Range(0,2);
							if (a == 0) 
							{
								Anim.Play ("hit weapon1");
							}
							else 
							{
								Anim.Play ("hit weapon2");
							}
							// Coroutines cannot start on an inactive object, so the cooldown is
							// skipped then and CanHit stays false until AfterAttack2.
							if (gameObject.activeSelf)
							{
								StopCoroutine ("KdHit");
								StartCoroutine ("KdHit");
							}
						}						
					break;
					//Атакуем копьем
					case "pike":
						if (CanHit) 
						{
							CanHit = false;
							int a = Random.Range(0,2);
							if (a == 0) 
							{
								Anim.Play ("spear hit1");
							}
							else 
							{
								Anim.Play ("spear hit2");
							}						
							// Stopping first restarts the 2 s cooldown rather than running two at
							// once.
							StopCoroutine ("KdHit");
							StartCoroutine ("KdHit");
						}
					break;
					//Атакуем луком
					case "bow":
						// The bow never clears CanHit, so only the restarted cooldown and the
						// animation limit repeated shots.
						if (CanHit) 
						{
							SoundSource.PlayOneShot (attackArrow);
							Arrow.SetActive(true);
							Anim.Play ("bow shoot");
							StopCoroutine ("KdHit");
							StartCoroutine ("KdHit");
						}
					break;
				}
				// State becomes "hit" even when CanHit blocked the attack.
				State = "hit";
				break;
			//Рубим дерево		
			case "GetTree1":
				Anim.Play ("hit(tree)1");
				State = "GetTree";
				break;
			//Рубим дерево	
			case "GetTree2":
				Anim.Play ("hit(tree)2");
				State = "GetTree";
				break;
			//Рвем траву	
			case "GetLeaf":
				// Gathering leaves plays only a sound, with no animation.
				SoundSource.PlayOneShot (GetLeaf);
				State = "GetLeaf";
				break;				
			//добываем ресурсы	
			case "kirck":
				// Mining and corpse cutting reuse the tree animation; SoundKirck tells them apart
				// by State.
				Anim.Play ("hit(tree)2");
				State = "kirck";
				break;
			//разделяем труп	
			case "corpse":
				Anim.Play ("hit(tree)2");
				State = "corpse";
				break;
			case "NoArms":
				Anim.Play ("NoArms");
				State = "NoArm";
				break;
			default:
				// Unknown names fall back to the idle variant, without the swim check used by
				// "idle".
				switch (AnimationType)
				{
					case "boutle":
						Anim.Play ("idle bottle");
					break;
					case "weapon":
						Anim.Play ("idle weapon");
					break;
					case "pike":
						Anim.Play ("idle spear");
					break;
					case "bow":
						Anim.Play ("bow idle");
					break;
					default:
						Anim.Play ("idle");
					break;
				}
				State = "idle";
				break;
			}
		}
	}
	
	private IEnumerator KdHit () 
	{
		// Cooldown of 2 s before the next weapon or pike hit.
		yield return new WaitForSeconds(2); 
		CanHit = true;
		
	}			
	
	public void OutArm () 
	{
		// Hides every item, then plays the matching hide animation.
		Deactive ();
		switch (AnimationType)
		{
			case "boutle":
				Anim.Play ("hide bottle");
				break;
			case "weapon":
				Anim.Play ("hide weapon");
				//Отключаем факел
				P.StartTorchTimer = false;
				break;
			case "pike":
				Anim.Play ("hide spear");
				break;
			default:
				Anim.Play ("hide weapon");
				break;
		}		
		State = "idle";	
		CurrentPredmet = string.Empty;
		// An empty AnimationType means bare hands for later animations.
		AnimationType = string.Empty;
		P.WeaponOnHand = null;
	}
	
	public void HideW () 
	{
		
		// Hides the models without clearing AnimationType or the torch timer.
		for (int i = 0; i < Predmet.Length; i++) 
		{
			Predmet [i].SetActive (false);
		}
		PlayerAnimation ("idle");
	}
	
	public void OnArm (string name) 
	{
		// The arrow is hidden even when the call is refused below.
		Arrow.SetActive(false);
		
		//Если под водой
		if (name.Contains ("Torch") && (P.InSeaWater || P.InFreshWater))
		{
			return;
		}

		// Equipping the same name again does nothing.
		if (CurrentPredmet != name) 
		{
			CurrentPredmet = name;
			
			//Отключаем факел
			P.StartTorchTimer = false;
			SoundSource.PlayOneShot (getOnHand);
			
			//Убираем копии иконок предметов
			if (name.Contains ("cloneIcon_StoneAxe"))
			{
				name = "cloneIcon_StoneAxe";
			}
			if (name.Contains ("cloneIcon_StoneKirk"))
			{
				name = "cloneIcon_StoneKirk";
			}
			if (name.Contains ("cloneIcon_StonePike"))
			{
				name = "cloneIcon_StonePike";
			}
			if (name.Contains ("cloneIcon_BoneAxe"))
			{
				name = "cloneIcon_BoneAxe";
			}
			if (name.Contains ("cloneIcon_BoneClub"))
			{
				name = "cloneIcon_BoneClub";
			}
			if (name.Contains ("cloneIcon_BonePike"))
			{
				name = "cloneIcon_BonePike";
			}
			if (name.Contains ("cloneIcon_WoodBow"))
			{
				name = "cloneIcon_WoodBow";
			}
			if (name.Contains ("cloneIcon_BoneBow"))
			{
				name = "cloneIcon_BoneBow";
			}
			if (name.Contains ("cloneIcon_StoneKnife"))
			{
				name = "cloneIcon_StoneKnife";
			}
			if (name.Contains ("cloneIcon_BoneKnife"))
			{
				name = "cloneIcon_BoneKnife";
			}
			if (name.Contains ("cloneIcon_Torch"))
			{
				name = "cloneIcon_Torch";
			}
			// A new item resets the attack cooldown.
			CanHit = true;
			// An unmatched name leaves the models and AnimationType unchanged but still records
			// CurrentPredmet and plays a draw animation.
			switch (name)
			{	
				case "Icon_Boutle":
					Deactive ();
					Predmet [0].SetActive (true);
					AnimationType = "boutle";
				break;
				case "cloneIcon_StoneAxe":
					Deactive ();
					Predmet [1].SetActive (true);
					AnimationType = "weapon";
				break;
				case "cloneIcon_StoneKirk":
					Deactive();
					Predmet [2].SetActive (true);
					AnimationType = "weapon";
				break;
				case "cloneIcon_StonePike":
					Deactive ();
					Predmet [3].SetActive (true);
					AnimationType = "pike";
				break;
				case "cloneIcon_BoneAxe":
					Deactive ();
					Predmet [4].SetActive (true);
					AnimationType = "weapon";
				break;
				case "cloneIcon_BoneClub":
					Deactive ();
					Predmet [5].SetActive (true);
					AnimationType = "weapon";
				break;
				case "cloneIcon_BonePike":
					Deactive ();
					Predmet [6].SetActive (true);
					AnimationType = "pike";
				break;
				case "cloneIcon_WoodBow":
					Deactive ();
					Predmet [7].SetActive (true);
					AnimationType = "bow";
					//Показываем колчан со стрелами
					P.ShowQuiver (true);
				break;
				case "cloneIcon_BoneBow":
					Deactive ();
					Predmet [8].SetActive (true);
					//Показываем колчан со стрелами
					P.ShowQuiver (true);
					AnimationType = "bow";
				break;
				case "cloneIcon_StoneKnife":
					Deactive ();
					Predmet [9].SetActive (true);
					AnimationType = "weapon";
				break;
				case "cloneIcon_BoneKnife":
					Deactive ();
					Predmet [10].SetActive (true);
					AnimationType = "weapon";
				break;
				case "cloneIcon_Torch":
					Deactive ();
					Predmet [11].SetActive (true);
					AnimationType = "weapon";
				
					//Запускаем факел
					P.StartTorchTimer = true;
					P.TorchTimer = 0;
				break;
					
			}
			switch (AnimationType)
			{
				case "boutle":
					Anim.Play ("bottle open");
				break;
				case "weapon":
					Anim.Play ("get weapon");
				break;
				case "pike":
					Anim.Play ("open spear");
				break;
				case "bow":
					Anim.Play ("bow open");
				break;
				default:
					Anim.Play ("get weapon");
				break;
			}
		}
	}
	
	//Убрать все предметы
	private void Deactive () 
	{
		// Stops the torch timer, hides the quiver and disables every Predmet.
		P.StartTorchTimer = false;
		//Скрываем колчан со стрелами
		P.ShowQuiver (false);
		for (int i = 0; i < Predmet.Length; i++) 
		{
			Predmet [i].SetActive (false);
		}
	}
	
	//Если показали предмет, то возвращаемся в идл состояние
	public void AfterGetWeapon () 
	{
		PlayerAnimation ("idle");
		// After OutArm emptied AnimationType, the models are also hidden.
		if (AnimationType == string.Empty) 
		{
			HideW ();
		}
	}
	
	//После того как попили переходим в идл
	public void AfterDrink () 
	{
		PlayerAnimation ("idle");
	}
	
	//После того как достали предмет из рюкзака переходим в идл
	public void AfterGet () 
	{
		PlayerAnimation ("idle");
	}
	
	public void AfterAttack () 
	{
		// The bow is silent here because attackArrow already played on the shot.
		switch (AnimationType)
		{
			//Пика
			case "pike":
				SoundSource.PlayOneShot (attackPike);
			break;
			//Лук
			case "bow":
			break;
			//Остальное
			default:				
				int a = Random.Range(0,2);			
				if (a == 0)
				{
					SoundSource.PlayOneShot (attack1);
				}
				if (a == 1)
				{
					SoundSource.PlayOneShot (attack2);
				}
			break;
		}			
		
		//Если инвентарь закрыт и мы атакуем
		if (InAttack) 
		{
			// Damage applies only while attacking with an item on hand.
			if (P.WeaponOnHand != null)
			{
				
				if (!P.WeaponOnHand.name.Contains ("Torch"))
				{
					//Отображаем прочность

					P.ShowDurability (P.WeaponOnHand);
				}
				//наносим урон животным

				AINavMesh enm = P.CurrentEnemy.GetComponent<AINavMesh>();
				// The target loses the weapon's EAttack, e.g. 200 HP minus 25 leaves 175; at 0 or
				// below, Dead is called.
				enm.AnimalHP = P.WeaponOnHand != null ?  enm.AnimalHP - P.WeaponOnHand.GetComponent<EquipmentScript>().EAttack : enm.AnimalHP - 1;
				if (enm.AnimalHP <= 0)
				{
					enm.Dead ();
				}
				// Each bow hit spends one arrow; at zero the key is removed and the quiver display
				// refreshed.
				if (AnimationType == "bow" && P.PlayerObjects.ContainsKey ("Arrow"))
				{
					P.PlayerObjects["Arrow"] = P.PlayerObjects["Arrow"] - 1;
					if (P.PlayerObjects["Arrow"] <= 0)
					{							
						P.PlayerObjects.Remove ("Arrow");
					}
					P.ShowQuiverArrow ();
				}
			}
		}
		// Always returns to idle and clears InAttack, hit or not.
		State = "idle";
		InAttack = false;
	}
	
	public void AfterAttack2 ()
	{
		
		State = "idle";
		// Restores CanHit at once, even if KdHit is still waiting.
		CanHit = true;
		
		if (Arrow.activeSelf)
		{	
			Arrow.SetActive (false);
		}
	}
	
	//Возвращаем цвет к данным животным
	private IEnumerator KdColor ()
	{
		// After 0.5 s, each listed animal's first child renderer is reset to white and the list is
		// emptied.
		yield return new WaitForSeconds(0.5f);
		while (ReturnColor.Count > 0)
		{
			AINavMesh WarTarget = ReturnColor [0];
			WarTarget.gameObject.GetComponentInChildren<Renderer>().material.color = Color.white;
			ReturnColor.Remove (WarTarget);
		}
	}
	
	//Воспроизводим стандартные звуки игрока
	public void PlayPlayerSound (string sndName) 
	{
		// Unmatched sound names play nothing.
		switch (sndName)
		{
			//Взятие предмета
			case "get":
				SoundSource.PlayOneShot (get);
			break;
			//добыча ресурсов
			case "kirc":
				SoundSource.PlayOneShot (kirck);
			break;
			//Крафт
			case "GetCraft":
				SoundSource.PlayOneShot (GetCraft);
			break;
			//кнопка интерфейса
			case "buttonSnd":
				SoundSource.PlayOneShot (buttonSnd);
			break;
			//прыжок
			case "Jump":
				SoundSource.PlayOneShot (Jump);
			break;
			//Выплываем
			case "OutWater":		
						SoundSource.PlayOneShot (OutWater);		
			break;			
			case "Grounded":		
						// The landing sound is skipped in sea or fresh water.
						if (!P.InSeaWater && !P.InFreshWater)
						{
							SoundSource.PlayOneShot (Ground);
						}
			break;
			//еда
			case "eat":
				int a = Random.Range(0,2);			
				if (a == 0)
				{
					SoundSource.PlayOneShot (eat1);
				}
				if (a == 1)
				{
					SoundSource.PlayOneShot (eat2);
				}
			break;	
			//Синица
			case "Bird":
						SoundSource.PlayOneShot (Bird);
			break;				
		}
	}
	
	
	//Звук открытия бутылки
	public void SoundDrink ()
	{
		SoundSource.PlayOneShot (OpenBottle);
	}
	
	//Звук набора воды
	public void SoundGetWater ()
	{
		SoundSource.PlayOneShot (GetBottle);
	}
	
	//Звук ресурсов
	public void SoundKirck ()
	{
		// Refreshes the durability display, then plays the sound that matches State.
		P.ShowDurability (P.WeaponOnHand);
		if (State == "kirck")
		{
			SoundSource.PlayOneShot (kirck);
		}
		if (State == "corpse")
		{
			SoundSource.PlayOneShot (GetCorpse);
		}
		if (State == "GetTree")
		{
			SoundSource.PlayOneShot (GetTree);
		}
	}
}
