/*
 * Decides whether a wall beam shows a corner piece, a straight beam or nothing, and switches its
 * collider to match. UpdateBeam casts rays to the right, to the left and backward. ChechRay
 * returns 0 when nothing relevant is hit, 1 for a wall and 2 for another beam; when another beam
 * is hit, this one hides and asks that beam to update.
 */
using UnityEngine;

public class WallBeam : MonoBehaviour {
	public GameObject goAngle;
	public GameObject goBeam;
	
	private WallBeam collBeam;
	private BoxCollider BC;

	private int Res1;
	private int Res2;
	private int Res3;
	
	/// <summary>
	/// Length of the side rays. The back ray starts dist/3 in front and runs 1.5 times dist, so
	/// with 10 it runs from 3.33 ahead to 11.67 behind.
	/// </summary>
	private float dist = 10;

	void Awake()
	{
		BC = GetComponent<BoxCollider>();
	}

	void FixedUpdate()
	{
	}
	
	public void UpdateBeam()
	{
		Vector3 Pos = transform.position;
		// A beam found by an earlier update may be gone; the rays below find the one there is now.
		collBeam = null;

		Res1=ChechRay(Pos, transform.right, dist, Color.green);
		Res2=ChechRay(Pos, -1 * transform.right, dist, Color.red);
		Res3=ChechRay(Pos + transform.forward * dist/3, -1 * transform.forward, dist*1.5f, Color.white);


		goAngle.SetActive(false);
		goBeam.SetActive(false);


		// Another beam already covers this spot, so this one turns off and lets that beam decide
		// its shape.
		if (Res1==2 || Res2==2 || Res3==2) {

			goAngle.SetActive(false);
			goBeam.SetActive(false);
			BC.enabled=false;

			collBeam.UpdateBeam();
		}
		else 
		{
			if(Res1!=0 || Res2!=0 || Res3!=0 )
			{
				if(!collBeam)
				{

					// A wall only on the right gives an unrotated corner. A wall only on the left
					// gives a corner turned -90 degrees. Any other mix that includes a wall gives
					// a straight beam.
					if(Res1==1 && Res2==0 && Res3==0)
					{

						goBeam.SetActive(false);
						goAngle.SetActive(true);
						
						goAngle.transform.localRotation= Quaternion.Euler(0,0,0);
						
					}
					else 
						if(Res1==0 && Res2==1 && Res3==0)
					{
						
						goBeam.SetActive(false);
						goAngle.SetActive(true);
						
						goAngle.transform.localRotation= Quaternion.Euler(0,-90,0);
						
					}
					else
					{
						goBeam.SetActive(true);
						goAngle.SetActive(false);
						
					}
				}
			}
			if(goBeam.activeSelf || goAngle.activeSelf)
			{
				BC.enabled=true;
			}
			else
			{
				BC.enabled=false;
			}
		}
	}


	int ChechRay(Vector3 Orig, Vector3 Direct,float dis, Color color)
	{
		Ray ray = new Ray(Orig, Direct);
		Debug.DrawLine(ray.origin, ray.origin + ray.direction * dis, color);
		int Res = 0;
		RaycastHit[] hits;
		hits = Physics.RaycastAll(ray, dis);

		
		// A wall hit sets 1 and the scan goes on, so that a beam found later in the hits still
		// returns 2.
		foreach(RaycastHit hit in hits)
		{
			
			if(hit.collider.tag == "House")
			{
				
				string name = hit.collider.name;
				if(		name == "WoodWall" || name == "WoodWallWindow" || name == "WoodWallDoor" || name=="HalfWoodWall"
				   || name == "StoneWall" || name == "StoneWallWindow" || name == "StoneWallDoor" || name=="HalfStoneWall")
				{
					Res=1;
				}
				
				
			}
			else if(hit.collider.tag == "HouseWallBean" && ! hit.collider.gameObject.Equals(this.gameObject))
			{
				
				collBeam = hit.collider.gameObject.GetComponent<WallBeam>();
				
				Res= 2;
				break;
				
			}
			
		}
		return Res;
	}
}
