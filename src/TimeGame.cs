/*
 * Runs a fast in-game clock and drives the sky, sun light, clouds, clock dial and compass from it.
 * Start calls SetWorld, which caches the light, sprite, flare and cloud material and snaps the sky
 * to a preset for the current hour. After that, Update advances the clock each frame, turns the
 * sun/moon pivot toward the next hour's angle and, across dusk and dawn, steps the light, ambient
 * intensity, cloud tint and skybox blend a little at a time. All these methods share the hour
 * fields, so changing them mid-game shows only gradually unless SetWorld is called again.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeGame : MonoBehaviour {
    public PlayerController P;
    public GameObject Player;
    public GameObject Target;

    [Header("Часы:")]
    public GameObject ClockArrow;
    public GameObject SunClock;
    public Text ClockDay;
    public GameObject KompasArrow;
    public GameObject TargetCircle;
    public GameObject TargetIcon;
    /// <summary>
    /// When false, Update leaves TargetCircle as it is and never reads Target.
    /// </summary>
    public bool IsTarget = false;

    [Header("Вемя:")]
    public int IYear;
    [Header("Вемя:")]
    public int IMonth;
    [Header("Вемя:")]
    public int IDay;
    [Header("Вемя:")]
    public int IHour;
    [Header("Вемя:")]
    public int IMinute;
    /// <summary>
    /// Gathers real seconds. Each full second adds one in-game minute, and the leftover fraction is
    /// dropped when it resets to 0.
    /// </summary>
    public float ISecond = 0.0f;

    [Header("Небо:")]
    public Material Sky;
    public Transform Sun;
    public Transform Moon;
    public Transform Center;
    public Transform SunCircle;
    
    public Transform Clouds;

    private Material CloudsMat;
    /// <summary>
    /// Set while dusk or dawn is in progress; SunAndMoon steps the sky about once per second until
    /// that flag's end test passes.
    /// </summary>
    private bool ChangeSkyToNight = false;
    private bool ChangeSkyToDay = false;
    /// <summary>
    /// Pivot angle in degrees at the start of the current hour, set by SetSunAndMoon.
    /// </summary>
    private float SunRot = 0.0f;
    /// <summary>
    /// Degrees per real second that the pivot and sun dial turn between hour snaps: 0.31 by day and
    /// 0.62 by night.
    /// </summary>
    private float HowRotate = 0;
    private bool IsDay = true;
    /// <summary>
    /// Paces the dusk/dawn steps: it counts up past one second, a step runs, and it goes back to 0.
    /// </summary>
    private float WaitTimer = 0;
    public string DayString = "Day";
    

    void Start() {
        SetWorld();
    }

    /// <summary>
    /// Must run before Update, because it fills SunLight, SunCircleSprite, SunFlare and CloudsMat,
    /// which SunAndMoon reads. The hour blocks overlap: hour 20 matches both the daytime block and
    /// its own block, and the later block overrides color, flare, ambient, blend and cloud tint.
    /// </summary>
    public void SetWorld() {
        SunLight = Sun.GetComponent<Light>();
        SunCircleSprite = SunCircle.GetComponent<SpriteRenderer>();
        SunFlare = SunCircle.GetComponent<LensFlare>();
        MinusSeaColor = new Color(0.006f, 0.008f, 0.01f, 0f);
        
        // Renderer.material gives this renderer its own material instance, so tint changes affect
        // only these clouds.
        CloudsMat = Clouds.GetComponent<MeshRenderer>().material;

        // Passing true places the dial and pivot at the hour's angle right away instead of waiting
        // for minute 0.
        SetSunAndMoon(true);
        if (IHour > 6 && IHour <= 20) {          //День без перехода        
            SunLight.color = new Color(115.0f/255.0f, 132/255.0f, 176.0f/255.0f, 255.0f/255.0f);
            SunCircleSprite.color = new Color(255.0f / 255.0f, 255 / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
            SunFlare.brightness = 1f;
            RenderSettings.ambientIntensity = 1.14f;
            Sky.SetFloat("_Blend", 0);
            AfterLoadColor = new Color(89.0f / 255.0f, 158 / 255.0f, 217.0f / 255.0f, 186.0f / 255.0f);
            CloudsMat.SetColor("_TintColor", new Color(140.0f / 255.0f, 140 / 255.0f, 140.0f / 255.0f, 0.0f / 255.0f));
            

        }
        // Hours 4–6 set ChangeSkyToDay, so the dawn stepping in SunAndMoon carries these partial
        // values on to full daylight.
        if (IHour == 4) {
            SunLight.color = new Color(127.0f / 255.0f, 132 / 255.0f, 176.0f / 255.0f, 255.0f / 255.0f);
            SunLight.intensity = 0.11f; 
            SunCircleSprite.color = new Color(255.0f / 255.0f, 155 / 255.0f, 155.0f / 255.0f, 255.0f / 255.0f);
            SunFlare.brightness = 0.29f;
            RenderSettings.ambientIntensity = 0.6f;
            Sky.SetFloat("_Blend", 0.63f);
            AfterLoadColor = new Color(14.0f / 255.0f, 57 / 255.0f, 91.0f / 255.0f, 186.0f / 255.0f);
            CloudsMat.SetColor("_TintColor", new Color(10.0f / 255.0f, 10.0f / 255.0f, 10.0f / 255.0f, 0.0f / 255.0f));
            ChangeSkyToDay = true;
        }
        if (IHour == 5) {
            SunLight.color = new Color(127.0f / 255.0f, 132 / 255.0f, 176.0f / 255.0f, 255.0f / 255.0f);
            SunLight.intensity = 0.479f;
            SunCircleSprite.color = new Color(255.0f / 255.0f, 251.0f / 255.0f, 251.0f / 255.0f, 255.0f / 255.0f);
            SunFlare.brightness = 0.31f;
            RenderSettings.ambientIntensity = 0.6f;
            Sky.SetFloat("_Blend", 0.3f);
            AfterLoadColor = new Color(72.0f / 255.0f, 135 / 255.0f, 186.0f / 255.0f, 186.0f / 255.0f);
            CloudsMat.SetColor("_TintColor", new Color(59.0f / 255.0f, 59.0f / 255.0f, 59.0f / 255.0f, 0.0f / 255.0f));
            ChangeSkyToDay = true;
        }
        if (IHour == 6) {
            SunLight.color = new Color(127.0f / 255.0f, 132 / 255.0f, 176.0f / 255.0f, 255.0f / 255.0f);
            SunLight.intensity = 0.83f;
            SunCircleSprite.color = new Color(255.0f / 255.0f, 255 / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
            SunFlare.brightness = 0.669f;
            RenderSettings.ambientIntensity = 0.77f;
            Sky.SetFloat("_Blend", 0f);
            AfterLoadColor = new Color(89.0f / 255.0f, 160 / 255.0f, 217.0f / 255.0f, 186.0f / 255.0f);
            CloudsMat.SetColor("_TintColor", new Color(112.0f / 255.0f, 112.0f / 255.0f, 112.0f / 255.0f, 0.0f / 255.0f));
            ChangeSkyToDay = true;
        }
        if (IHour == 20) {
            SunLight.color = new Color(135.0f / 255.0f, 135 / 255.0f, 176.0f / 255.0f, 255.0f / 255.0f);
            SunCircleSprite.color = new Color(255.0f / 255.0f, 153 / 255.0f, 153.0f / 255.0f, 255.0f / 255.0f);
            SunFlare.brightness = 0.61f;
            RenderSettings.ambientIntensity = 0.77f;
            Sky.SetFloat("_Blend", 0.31f);
            AfterLoadColor = new Color(14.0f / 255.0f, 57 / 255.0f, 89.0f / 255.0f, 186.0f / 255.0f);
            CloudsMat.SetColor("_TintColor", new Color(77.0f / 255.0f, 77.0f / 255.0f, 77.0f / 255.0f, 0.0f / 255.0f));
        }

        // Hour 21 starts partway into night and sets ChangeSkyToNight so the dusk stepping
        // finishes the fade.
        if (IHour == 21) {
            SunLight.enabled = false;
            SunCircleSprite.color = new Color(255.0f / 255.0f, 153 / 255.0f, 153.0f / 255.0f, 255.0f / 255.0f);
            SunFlare.brightness = 0.29f;
            RenderSettings.ambientIntensity = 0.6f;
            Sky.SetFloat("_Blend", 0.59f);
            AfterLoadColor = new Color(33.0f / 255.0f, 81 / 255.0f, 118.0f / 255.0f, 186.0f / 255.0f);
            ChangeSkyToNight = true;
            CloudsMat.SetColor("_TintColor", new Color(31.0f / 255.0f, 31.0f / 255.0f, 31.0f / 255.0f, 0.0f / 255.0f));
        }
        // Hours 22 to 3 get the full night preset, with the skybox blend at 1.
        if (IHour >= 22 || IHour < 4) {
            SunLight.enabled = false;
            SunCircleSprite.color = new Color(255.0f / 255.0f, 153 / 255.0f, 153.0f / 255.0f, 255.0f / 255.0f);
            SunFlare.brightness = 0.29f;
            RenderSettings.ambientIntensity = 0.6f;
            Sky.SetFloat("_Blend", 1f);
            AfterLoadColor = new Color(14.0f / 255.0f, 57 / 255.0f, 89.0f / 255.0f, 186.0f / 255.0f);
            CloudsMat.SetColor("_TintColor", new Color(10.0f / 255.0f, 10.0f / 255.0f, 10.0f / 255.0f, 0.0f / 255.0f));
        }

        ClockArrow.transform.rotation = ClockArrowRotation();
        ShowDay();
    }

    /// <summary>
    /// Sets a fixed ambient light color and picks the sun color for the hour band. Hour 20 first
    /// matches the day band and is then overridden. From 21 to 3 the light is only switched off.
    /// </summary>
    public void SetLightColor() {
        RenderSettings.ambientLight = new Color(220.0f / 255.0f, 222 / 255.0f, 229.0f / 255.0f, 255.0f / 255.0f);
        if (IHour > 6 && IHour <= 20) {          //День без перехода        
            SunLight.color = new Color(115.0f / 255.0f, 132 / 255.0f, 176.0f / 255.0f, 255.0f / 255.0f);
        }
        if (IHour >= 4 && IHour <= 6) {
            SunLight.color = new Color(127.0f / 255.0f, 132 / 255.0f, 176.0f / 255.0f, 255.0f / 255.0f);
        }
        if (IHour == 20) {
            SunLight.color = new Color(135.0f / 255.0f, 135 / 255.0f, 176.0f / 255.0f, 255.0f / 255.0f);
        }
        if (IHour >= 21 || IHour < 4) {
            SunLight.enabled = false;
        }


    }

    /// <summary>
    /// Example: DayString "Day" and IDay 3 give "Day 3".
    /// </summary>
    public void ShowDay() {
        ClockDay.text = DayString + " " + IDay + "";
    }

    // Update is called once per frame
    void Update () {
        if (IsTarget) {
            Vector3 toTarget = Target.transform.position - Player.transform.position;
            // The direction to the target as the player faces (x to the right, z ahead); the
            // marker turns as the compass arrow does, so a target on the right points right.
            Vector3 MainForward = Quaternion.Inverse(Player.transform.rotation) * toTarget;
            MainForward.Normalize();
            // Atan2 gives the signed bearing in degrees, -180 to 180, positive to the right. C#'s
            // remainder keeps the sign, so subtracting 360 and negating works out as follows. A
            // bearing of 90 becomes -270, stays -270 and ends as 270, the same as -90, a clockwise
            // turn. A bearing of -90 becomes -450 % 360 = -90 and ends as 90.
            float AngleC = Mathf.Atan2(MainForward.x, MainForward.z) * 180 / Mathf.PI;
            AngleC = AngleC - 360;
            AngleC %= 360;
            AngleC = -AngleC;
            TargetCircle.transform.eulerAngles =new Vector3(0,0,AngleC);
        }
        // The compass arrow's screen angle follows the player's yaw directly.
        KompasArrow.transform.eulerAngles = new Vector3(0, 0, Player.transform.rotation.eulerAngles.y);
        // Clouds turn 0.2° per real second about their own forward axis.
        Clouds.Rotate(Vector3.forward * Time.deltaTime * 0.2f);
        ISecond += Time.deltaTime;
        if (ISecond >= 1) {
            IMinute++;
            ISecond = 0;
            // Hours roll over at 37 minutes, not 60, so an in-game day (24 × 37 minutes) lasts
            // about 888 real seconds. Days restart at 0 after 29, and months restart at 0 after
            // 11.
            if (IMinute >=37) {
                IHour++;
                IMinute = 0;
                // The clock hand is set only on hour changes, so it jumps in 30° steps.
                ClockArrow.transform.rotation = ClockArrowRotation();
                if (IHour >= 24) {
                    IDay++;
                    IHour = 0;
                    if (IDay >= 30) {
                        IMonth++;
                        IDay = 0;
                        if (IMonth >= 12) {
                            IYear++;
                            IMonth = 0;
                        }

                    }
                    // The day label refreshes only when the day changes, which covers month and
                    // year rollovers too.
                    ShowDay();
                }
            }
        }
        // Called with false, so the pivot and dial snap only during minute 0; for the rest of the
        // hour SunAndMoon turns them smoothly.
        SetSunAndMoon(false);
        SunAndMoon();
    }
    /// <summary>
    /// Maps the hour to a pivot angle. Hours 4–20 cover 90° to 270° at 11.25° per hour, and hours
    /// 20–4 cover 270° through 360° to 90° at 22.5° per hour, so day and night each take half a
    /// turn. Examples: hour 7 gives 90 + 11.25 × 3 = 123.75, hour 22 gives 315, and hour 2 gives
    /// 45. HowRotate fits these steps to 37-second hours: 11.25 / 37 ≈ 0.30 and 22.5 / 37 ≈ 0.61.
    /// </summary>
    void SetSunAndMoon(bool b ) {
        if (IHour == 4) {
            SunRot = 90; HowRotate = 0.31f;
            // Minute 0 lasts one real second, and for every frame of it b is forced true, so the
            // pivot snaps to the exact hour angle and drift from the per-frame turning is removed.
            if (IMinute < 1) b = true;
        }
        if (IHour == 20) {
            SunRot = 270; HowRotate = 0.62f;
            if (IMinute < 1) b = true;
        }
        if (IHour == 0) {
            SunRot = 0; HowRotate = 0.62f;
            if (IMinute < 1) b = true;
        }
        // Only hours 5–19 take this branch. Hours 4 and 20 fall to the else branch, get IsDay
        // false and keep the angle set just above.
        if (IHour > 4 && IHour < 20) { SunRot = 90f + 11.25f * (IHour - 4); HowRotate = 0.31f;IsDay = true; if (IMinute < 1) b = true; }
        else {
            IsDay = false;
            if (IHour > 20) { SunRot = 270f + 22.5f * (IHour - 20); HowRotate = 0.62f; if (IMinute < 1) b = true; }
            if (IHour > 0 && IHour < 4) { SunRot = 0f + 22.5f * ( IHour);  HowRotate = 0.62f; if (IMinute < 1) b = true; }
        }
        if (IHour == 12) { SunRot = 180; if (IMinute < 1) b = true; }

        if (b) {
            // The dial uses the negated angle about z, matching the -HowRotate turn applied in
            // SunAndMoon.
            SunClock.transform.eulerAngles = new Vector3(0, 0, -SunRot);
            Quaternion rot = new Quaternion();
            rot.eulerAngles = new Vector3(SunRot, rot.eulerAngles.y, rot.eulerAngles.z);
            Center.transform.rotation = rot;
        }

    }

    /// <summary>
    /// Uses the same hour-to-angle mapping as SetSunAndMoon, returned as a rotation about x.
    /// SunAndMoon calls it with IHour + 1 as the stop angle for the current hour, which is why 24
    /// wraps to 0.
    /// </summary>
    private Quaternion HourAngle(int Hour) {
        if (Hour == 24) Hour = 0;
        float SRot = 0;

        if (Hour == 4) { SRot = 90f;  }
        if (Hour == 20) { SRot = 270f; }
        if (Hour == 0) { SRot = 0f; }
        if (Hour > 4 && Hour < 20) { SRot = 90f + (11.25f) * (Hour - 4); }
        else {
            if (Hour > 20) SRot = 270f + 22.5f * (Hour - 20);
            if (Hour > 0 && Hour < 4) SRot = 0f + (22.5f * (Hour));
        }
        if (Hour == 12) SRot = 180f;
        return new Quaternion() { eulerAngles = new Vector3(SRot, 0f, 0f) };
    }

    private void SunAndMoon() {
        SunClock.transform.Rotate(0, 0, Time.deltaTime * -HowRotate);
        // Unity reports eulerAngles.x folded into 0–90 or 270–360, so between 90° and 270° the
        // reading falls as the pivot turns; for example, 101.25° reads as 78.75. For that reason
        // hours 4–19 keep turning while the reading is above the next hour's angle, and night
        // hours while it is below. Hour 23 joins the day test because its target, 0, is approached
        // from above.
        if (IHour >= 4 && IHour < 20 || IHour==23) {
            if (Center.transform.rotation.eulerAngles.x > HourAngle(IHour + 1).eulerAngles.x)
                Center.transform.Rotate(Time.deltaTime * HowRotate, 0, 0);
        }
        else {
            if (Center.transform.rotation.eulerAngles.x < HourAngle(IHour + 1).eulerAngles.x)  Center.transform.Rotate(Time.deltaTime * HowRotate, 0, 0);
        }
        // Dusk starts in hours 19–20 and dawn in hours 3–4, and each flag clears the other.
        // Outside these hours a flag stays set until its own end test passes.
        if (IHour >= 19 && IHour <= 20) { ChangeSkyToNight = true; ChangeSkyToDay = false;}
        if (IHour >= 3 && IHour <= 4) { ChangeSkyToDay = true; ChangeSkyToNight = false; }
        if (ChangeSkyToNight) {
            if (WaitTimer < 10) WaitTimer += Time.deltaTime;
            // A single step runs once WaitTimer passes one second, and WaitTimer returns to 0 at
            // the end, so the fade advances about once per real second at any frame rate.
            if (WaitTimer > 1) {
                if (SunLight.intensity > 0) {
                    SunLight.intensity -= 0.02f;
                }
                Color CloudsColor = CloudsMat.GetColor("_TintColor");
                if (CloudsColor.r > 10f / 255f)
                    CloudsMat.SetColor("_TintColor", CloudsColor - new Color(0.005f, 0.005f, 0.005f, 0.0f / 255.0f));
                if (IHour >= 20) {
                    Color SunColor = SunLight.color;
                    if (SunColor.r <249f/255f)
                    {
                        SunColor = SunColor + new Color(0.01f, -0.001f, -0.001f, 0);
                        SunLight.color = SunColor;
                    }
                }
                if (IHour >= 21) SunLight.enabled = false;
                Color SunCircleColor = SunCircleSprite.color;
                if (SunCircleColor.g > 158 / 255.0f)
                {
                    SunCircleColor = SunCircleColor + new Color(0f, -0.01f, -0.01f, 0);
                    SunCircleSprite.color = SunCircleColor;
                }
                if (SunFlare.brightness > 0.3)
                    SunFlare.brightness -= 0.01f;
                // Here WaitTimer only selects the blend step: 0.01 while ambient intensity is
                // still falling, 0.005 once it has reached 0.6. Example from full day: ambient
                // takes about 54 steps to go from 1.14 to 0.6, which brings the blend to 0.54. The
                // remaining 0.46 takes about 92 more steps.
                if (RenderSettings.ambientIntensity > 0.6f)
                {
                    RenderSettings.ambientIntensity -= 0.01f;
                    WaitTimer = 0;
                }
                else WaitTimer = 10;
                float Blend = Sky.GetFloat("_Blend");
                if (Blend < 1)
                {
                    if (WaitTimer >= 10)
                        Sky.SetFloat("_Blend", Blend + 0.005f);
                    else
                        Sky.SetFloat("_Blend", Blend + 0.01f);
                }
                WaitTimer = 0;
                if (RenderSettings.ambientIntensity <= 0.2f && Blend>=1)ChangeSkyToNight = false;
            }


        }
        if (ChangeSkyToDay) {
            if (WaitTimer < 10) WaitTimer += Time.deltaTime;
            if (WaitTimer > 1) {
                // From hour 3 the light is switched back on at intensity 0.1 and raised 0.01 per
                // step, while its red drifts down toward 0.45.
                if (IHour >= 3) {
                    if (!SunLight.enabled) {
                        SunLight.enabled = true;
                        SunLight.intensity = 0.1f;
                    }
                    if (SunLight.intensity < 1) SunLight.intensity += 0.01f;
                    Color SunColor = SunLight.color;
                    if (SunColor.r > 0.45f)
                    {
                        SunColor = SunColor + new Color(-0.01f, 0.001f, 0.001f, 0);
                        SunLight.color = SunColor;
                    }
                }
                Color SunCircleColor = SunCircleSprite.color;
                if (SunCircleColor.g < 1f)
                {
                    SunCircleColor = SunCircleColor + new Color(0f, 0.01f, 0.01f, 0);
                    SunCircleSprite.color = SunCircleColor;
                }
                // Flare and cloud tint brighten only from hour 4, so during hour 3 the light rises
                // while the clouds stay dark.
                if (IHour >= 4) {
                    if (SunFlare.brightness < 1f) SunFlare.brightness += 0.01f;
                    Color CloudsColor = CloudsMat.GetColor("_TintColor");
                    if (CloudsColor.r < 140f / 255f)
                        CloudsMat.SetColor("_TintColor", CloudsColor + new Color(0.005f, 0.005f, 0.005f, 0f / 255f));
                }
                // As at dusk, once ambient reaches 1.14 the blend step halves to 0.005. Dawn ends
                // when ambient is at 1.14 and the blend has reached 0.
                if (RenderSettings.ambientIntensity < 1.14f)
                { RenderSettings.ambientIntensity += 0.01f; WaitTimer = 0; }
                else WaitTimer = 10;
                float Blend = Sky.GetFloat("_Blend");
                if (Blend > 0)
                {
                    if (WaitTimer >= 10)
                        Sky.SetFloat("_Blend", Blend - 0.005f);
                    else
                        Sky.SetFloat("_Blend", Blend - 0.01f);
                }
                WaitTimer = 0;
                if (RenderSettings.ambientIntensity >= 1.14f && Blend<=0) ChangeSkyToDay = false;
            }
        }
        
    }

    public Color CurrentLightColor;
    public Color CurrentSunLightColor;

    private Color AfterLoadColor;
    private Color MinusSeaColor;

    /// <summary>
    /// Cached by SetWorld from the Sun and SunCircle objects.
    /// </summary>
    private Light SunLight;
    private SpriteRenderer SunCircleSprite;
    LensFlare SunFlare;

    /// <summary>
    /// Maps the 24-hour value onto a 12-hour dial at -30° per hour. Hour 15 gives 3 and -90°; hour
    /// 12 gives -360°, which looks the same as hour 0.
    /// </summary>
    private Quaternion ClockArrowRotation() {
        int CurrentHour = 12;// закастылили под 12 часов
        if (IHour > 12)
            CurrentHour = IHour - 12;
        else
            CurrentHour = IHour;
        float z = -30 * CurrentHour;
        return Quaternion.Euler(new Vector3(0,0,z));
    }
}
