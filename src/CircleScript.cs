using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// this script is for circle animation before chooping a tree
/// icreate circle object and place it to your character position
/// and place this script on him
/// [M] - main script
/// [Anim] - animation gameobject
/// </summary>
public class CircleScript : MonoBehaviour {
    private GameObject G;
	private GameObject Anim;
	public PlayerController M;
	void Start()
	{
		
		// CircleAnimation must be set on M before Start runs.
		Anim = M.CircleAnimation;
	}
	public void DownCircle()
	{
		M.CircleName = name;
		M.CircleDown = true;
		M.FPS.DontRotate = true;
		M.Timer = 0;
		
		// The animation only plays while the control is interactable, but the hold state and timer
		// above are set either way.
		if(GetComponent<Selectable>().interactable)
		{
			Anim.SetActive(true);
			Anim.transform.position = transform.position;
			Anim.GetComponent<Animator>().Play("CircleAnimation");
		}
		// Only the "Collect" circle starts gathering, and each true flag fires its own collect
		// call, so several can run in a single press.
		if (name == "Collect" && M.IsSbor)
		{
			M.Collect();
		}
		if (name == "Collect" && M.ISCollectTree)
		{
			M.SborTree();
		}
		if (name == "Collect" && M.IsCollectBush)
		{
			M.CollectBush();
		}
		if (name == "Collect" && M.IsCollectSand)
		{
			M.CollectSand();
		}
		if (name == "Collect" && M.IsSborCorpse)
		{
			M.SborCorpse();
		}
	}
	/// <summary>
	/// Release resets the hold state, turns camera rotation back on, stops the animation and
	/// returns the arm to idle.
	/// </summary>
	public void UpCircle()
	{
		M.FPS.DontRotate = false;
		M.Timer = 0;
		M.CircleName = string.Empty;
		M.ArmSc.PlayerAnimation("idle");
		M.CircleDown = false;
		
		Anim.SetActive(false);
		Anim.GetComponent<Animator>().Stop();

	}
}
