/*
 * Turns the camera up and down from vertical mouse movement within a clamped range, and can bob
 * its local position while movement keys are held. Awake caches the starting local position, which
 * Update uses as the rest point for the bob.
 */
using UnityEngine;

public class CameraFPS : MonoBehaviour
{
    public float rotationSpeed = 600f;
    public bool invertY = true;

    public bool headBobEnabled = true;
    public Vector2 headBobDistance = new Vector2(0.2F,0.3F);
    public float headBobSpeed = 5f;
    public Vector2 rotationLimit;

    Vector3 initialLocalPos;

    float rot;
    Transform t;

    public void Awake()
    {
        t = transform;
        initialLocalPos = t.localPosition;
    }
    public void Update()
    {
        rot += Input.GetAxis("Mouse Y") * rotationSpeed * (invertY ? -1 : 1) * Time.deltaTime;

        // rotationLimit.y is the lower bound and rotationLimit.x the upper; for example, limits
        // (80, -80) keep rot within -80..80.
        if (rot < rotationLimit.y)
            rot = rotationLimit.y;
        if (rot > rotationLimit.x)
            rot = rotationLimit.x;

        t.localRotation = Quaternion.AngleAxis(rot, Vector3.right);

        if (headBobEnabled)
        {
            //Модифицируем высоту камеры по синусоиде
            float moveInput = Mathf.Min(1f, Mathf.Abs(Input.GetAxis("Vertical")) + Mathf.Abs(Input.GetAxis("Horizontal")));

            float x = initialLocalPos.x + headBobDistance.x * Mathf.Sin(Time.time * headBobSpeed + Mathf.PI * 0.5f);
            // moveInput blends the rest position with the bobbed one: 0 keeps the rest x, 1 uses
            // the full sway, and 0.5 lands halfway.
            float x2 = initialLocalPos.x * (1.0f - moveInput) + x * moveInput;

            // The vertical bob runs at twice the horizontal frequency, so the camera dips twice
            // per side-to-side cycle.
            float y = initialLocalPos.y + headBobDistance.y * Mathf.Sin(Time.time * 2f * headBobSpeed);
            float y2 = initialLocalPos.y * (1.0f - moveInput) + y * moveInput;

            t.localPosition = new Vector3(x2, y2, t.localPosition.z);
        }

    }
}
