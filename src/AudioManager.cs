/*
 * Switches background music and sound-effect sources on or off from UI toggles, saving each choice
 * as 1 or 0 through ES2.Save. The first instance to wake becomes the static instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance = null;

    public AudioSource ButtonClicked;
     
    public AudioSource[] sfx;
    public AudioSource MusicBackground;

    public AudioClip BellSound;

    void Awake()
    {
        // A later instance leaves the first in place, so instance keeps the earliest one.
        if (instance == null)
        {
            instance = this;
        }
    }
     void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
        
    }




    public  void MusicOnOff(Toggle toggle)
    {
        MusicBackground.enabled = toggle.isOn;

        if (toggle.isOn)
        {
            ES2.Save(1, "MusicOnOff");
        }
        else
        {
            ES2.Save(0, "MusicOnOff");
        }

    }

    public  void SfxOnOff(Toggle toggle)
    {
        // Each sfx entry is dereferenced, so none may be unassigned.
        for (int i = 0; i < sfx.Length; i++)
        {
            sfx[i].enabled = toggle.isOn;
        }
        if (toggle.isOn)
        {
            ES2.Save(1, "SfxOnOff");
        }
        else
        {
            ES2.Save(0, "SfxOnOff");
        }
    }

    public void ButtonClickedSound()
    {
        // Clicks fall silent while this source is disabled.
        if(ButtonClicked.enabled == true)
        {
            ButtonClicked.Play();
        }
      
    }
    public void Button_Play_Bell()
    {
        
            // Unlike ButtonClickedSound, this makes no enabled check.
            ButtonClicked.PlayOneShot(BellSound);
        
    }

    public void PlayAllSound()
    {
        // Re-enables every source without saving, so stored toggle values stay unchanged.
        MusicBackground.enabled = true;
        for (int i = 0; i < sfx.Length; i++)
        {
            sfx[i].enabled = true;
        }
    }

}
