/*
 * Steps through a comic intro. Each Fire1 release reveals the next slide, switches the visible
 * page at fixed slide indices and plays the sound tied to that index. Start restores the saved
 * volume and language before showing slide 0. After slide 13, the next click stores the level name
 * and loads the launch scene. Update and PlayNeedSounds share the counter i, so the sound chosen
 * matches the slide just shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Comic : MonoBehaviour
{
    public LanguageController Lang;
    
    public GameObject Page1;
    public GameObject Page2;
    public GameObject Page3;

    public GameObject[] Slides;

    [Header("Тексты:")]
    public Text TPage1Slide1;
    public Text TPage1Slide1_1;
    public Text TPage1Slide2;
    public Text TPage1Slide3;
    public Text TPage1Slide3_1;
    
    public Text TPage2Slide1;
    public Text TPage2Slide1_1;
    public Text TPage2Slide3;
    public Text TPage2Slide3_1;
    public Text TPage2Slide3_2;
    public Text TPage2Slide4;
    public Text TPage2Slide5;
    
    public Text TPage3Slide1;
    public Text TPage3Slide3;
    public Text TPage3Slide4;
    public Text TPage3Slide4_1;
    public Text TPage3Slide5;
    public Text TPage3Slide5_1;

    [Header("Звуки:")]
    public AudioSource SoundSource;
    public AudioSource SoundSource2;
    public AudioClip Talk;
    public AudioClip Sea; 
    public AudioClip Yay;
    public AudioClip Pam; 
    public AudioClip Laugh; 
    public AudioClip Skrim; 
    public AudioClip Bulk; 
    public AudioClip Fire; 
    public AudioClip Heart; 
    public AudioClip Hero; 
    public AudioClip Attack; 
    public AudioClip Damage;
    
    /// <summary>
    /// Index of the current slide; it starts at 0 and rises by one per click.
    /// </summary>
    int i;
    
    void Start () 
    {
        // Uses the saved volume, or half volume when none has been stored.
        if (PlayerPrefs.HasKey("IslandSound"))
            SoundSource.volume = PlayerPrefs.GetFloat("IslandSound");
        else
            SoundSource.volume = 0.5f;
        
        // Язык игры
        if (!PlayerPrefs.HasKey("IslandLanguage"))
            Localization.instance.SetLanguage(string.Empty);
        else
            Localization.instance.SetLanguage(PlayerPrefs.GetString("IslandLanguage"));
        
        Lang.SetLanguageComic();
        
        Page1.SetActive(true);
        Page2.SetActive(false);
        Page3.SetActive(false);

        // Slides are revealed one after another and never hidden again; only whole pages are
        // switched off.
        Slides[i].SetActive(true);
        
        PlayNeedSounds();
    }
    
    void Update()
    {
        if (Input.GetButtonUp("Fire1"))
        {
            i++;
            
            // Slides needs entries 0 through 13; the fourteenth click leaves the comic instead of
            // indexing past the last slide.
            if (i > 13)
            {
                PlayerPrefs.SetString("IslandLevel", "Island");
                SceneManager.LoadScene("LanchScreenInGame");
            }
            else
                Slides[i].SetActive(true);

            // Pages follow the slide index: slides 0-2 show Page1, 3-8 show Page2, and 9-13 show
            // Page3. These checks run on every click and set the same state again.
            if (i > 2)
            {
                Page1.SetActive(false);
                Page2.SetActive(true);
            }
            
            if (i > 8)
            {
                Page2.SetActive(false);
                Page3.SetActive(true);
            }
            
            // Still runs after the scene load is requested, but an index of 14 matches no case, so
            // no new sound starts.
            PlayNeedSounds();
        }
    }

    public void PlayNeedSounds()
    {
        // Index 1 has no case, so the previous clip keeps playing. loop changes only in some cases
        // and otherwise carries over; for example, slide 6 plays Skrim still looping from slide 5.
        switch(i)
        {
            case 0:
                SoundSource.clip = Talk;
                SoundSource.Play();
                break;
            
            case 2:
                SoundSource.clip = Sea;
                SoundSource.Play();
                break;
            
            case 3:
                SoundSource.clip = Yay;
                SoundSource.loop = false;
                SoundSource.Play();
                break;
            
            case 4: 
                SoundSource.clip = Pam;
                SoundSource.loop = false;
                SoundSource.Play();
                break;
            
            case 5: 
                SoundSource.loop = true;
                SoundSource.clip = Laugh;
                SoundSource.Play();
                break;
            
            case 6:
               SoundSource.clip = Skrim;
                SoundSource.Play();
                break;
            
            case 7:
                SoundSource.loop = false;
                SoundSource.clip = Attack;
                SoundSource.Play();
                break;
            
            case 8:
                SoundSource.loop = false;
                SoundSource.clip = Damage;
                SoundSource.Play();
                break;
            
            case 9:
                SoundSource.loop = true;
                SoundSource.clip = Skrim;
                SoundSource.Play();
                break;
            
            case 10:
                SoundSource.clip = Bulk;
                SoundSource.Play();
                // Setting loop after Play still applies to the clip that is now playing.
                SoundSource.loop = false;
                break;
            
            case 11:
                // The second source is only stopped here; this script never starts it.
                SoundSource2.Stop();
                SoundSource.clip = Fire;
                SoundSource.Play();
                SoundSource.loop = true;
                break;
            
            case 12:
                SoundSource.clip = Heart;
                SoundSource.Play();
                break;
            
            case 13:
                SoundSource.clip = Hero;
                SoundSource.Play();
                break;
        }
    }
}
