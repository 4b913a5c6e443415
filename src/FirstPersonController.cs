using UnityEngine;

public class FirstPersonController : MonoBehaviour {

	public bool m_IsWalking;
	public float m_WalkSpeed = 20f;
	public float m_RunSpeed = 40f;
	public float m_Gravity = 20f;
	public float m_JumpSpeed = 10f;
	public bool InMotion;
	public bool InRotation;
	public bool DontRotate;
	public CharacterController m_CharacterController;
	public TouchInputDelta toucheInputDelta;
	PlayerController P;
	Transform m_Camera;
	Transform water;
	float fall;
	bool jumping;
	float pitch;

	void Start () {
		m_CharacterController = GetComponent<CharacterController>();
		P = GetComponent<PlayerController>();
		m_Camera = Camera.main.transform;
		toucheInputDelta.Init();
	}

	public void InitDeltaAgain () {
		toucheInputDelta.Init();
	}

	// The Jump button: from the ground the player takes off, and the gravity brings him down again.
	public void Jump () {
		if (m_CharacterController.isGrounded && !jumping) {
			jumping = true;
			fall = m_JumpSpeed;
			P.ArmSc.PlayPlayerSound("Jump");
		}
	}

	void Update () {
		// A run that has ended (the player stopped) goes back to the walk and the energy's refill.
		if (!P.InRun && !m_IsWalking)
			P.PlayerInter.ChangePlayerSpeedAgain();
		float h = Input.GetAxis("Horizontal"), v = Input.GetAxis("Vertical");
		InMotion = h != 0 || v != 0;
		// Grounded, the fall restarts each frame, so the move still presses down on the ground.
		if (m_CharacterController.isGrounded && !jumping)
			fall = 0;
		fall -= m_Gravity * Time.deltaTime;
		Vector3 move = (transform.forward * v + transform.right * h) * (m_IsWalking ? m_WalkSpeed : m_RunSpeed);
		move.y = fall;
		m_CharacterController.Move(move * Time.deltaTime);
		if (jumping && m_CharacterController.isGrounded) {
			jumping = false;
			P.ArmSc.PlayPlayerSound("Grounded");
		}

		Vector2 d = DontRotate ? Vector2.zero : toucheInputDelta.GetTouchDelta();
		InRotation = d.x != 0 || d.y != 0;
		if (InRotation) {
			transform.Rotate(0, d.x, 0);
			pitch = Mathf.Clamp(pitch - d.y, -90f, 90f);
			m_Camera.localRotation = Quaternion.Euler(pitch, 0, 0);
		}

		// Swimming while the camera is below the surface of the water the player is in.
		if (water) {
			P.PlayerSwim = m_Camera.position.y < water.position.y;
			P.InSeaWater = P.PlayerSwim && water.gameObject == P.SeaWater;
			P.InFreshWater = P.PlayerSwim && !P.InSeaWater;
		}
	}

	void OnTriggerEnter (Collider other) {
		if (other.gameObject == P.SeaWater || other.tag == "FreshWater") {
			water = other.transform;
			P.PlayerInWater = true;
		}
	}

	void OnTriggerExit (Collider other) {
		if (other.transform == water) {
			water = null;
			P.PlayerInWater = P.PlayerSwim = P.InSeaWater = P.InFreshWater = false;
		}
	}
}
