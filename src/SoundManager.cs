/*
 * Keeps one persistent sound object that plays named effects and menu music and applies the
 * player's saved settings from UserCareerPrefs. Start removes duplicates and applies the saved
 * flags; GetAllOtherSoundEffect later gathers every active AudioSource, treating one whose name
 * contains Music as the background source and the rest as effects. The isSound and isMusic flags
 * work as muted flags: true means that channel is off. Callers pick sounds by string through
 * playGameEffectSound and playAnimalSound, and unknown strings play nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : SingletonForScripts<SoundManager> {

    public AudioClip JungleBGMusic,
        Attack,
        Attack2,
        Dog,
        Cat,
        Dog2,
        Male,
        Female,
        Eat,
        Eat1,
        DrinkingMilk,
        Run,Run_Grass
               , Run_Grass2
               , Tiger,trot,
                    WaterSound,
                    levelUp,
                    levelComplete,
                    levelFail,
                    QuestComplete,
                    FightSound,
                    Pee,
                    PowerUp,
                    menuBGSound,
                    ButtonPress;
    /// <summary>
    /// gamePlayEffectsSource carries most effects, EffectsSource only the quest-complete sound, and
    /// RunAudioSource the running clips and the Male game effect.
    /// </summary>
    public AudioSource gamePlayEffectsSource, EffectsSource,RunAudioSource;
    
    public List<AudioSource> AllOtherSoundEffect;
    public AudioSource BackgroundSoundSource;

    public bool isDualSound;
    bool isGamePlaySound;

    void Start() {
        UserCareerPrefs.Load();
        // The count includes this object, so a second copy finds the first one, destroys itself
        // and returns.
        if(GameObject.FindGameObjectsWithTag(Tags.SoundManager).Length > 1)
        {
            Destroy(this.gameObject);
            return;
        }
        // Start replaces the list with an empty one, so effect sources are only muted after
        // GetAudio fills it.
        AllOtherSoundEffect = new List<AudioSource>();
        DontDestroyOnLoad(this);
        if (!UserCareerPrefs.isSound)
        {
            AllOtherEffectOn_Off(false);
        }
        else
        {
            AllOtherEffectOn_Off(true);
        }

        // isMusic false means music is on, so the source is unmuted and the menu track started;
        // true only mutes it.
        if (!UserCareerPrefs.isMusic)
        {
            BackgroundSoundSource.mute = false;
            PlayMenuBGSound();
        }
        if(UserCareerPrefs.isMusic){
             BackgroundSoundSource.mute = true;
        }
    }

    /// <summary>
    /// GetAudio runs two seconds after this call, so only sources active at that moment are
    /// collected. Invoke finds the method by name, so renaming GetAudio would stop the call without
    /// an error.
    /// </summary>
    public void GetAllOtherSoundEffect()
    {
        Invoke("GetAudio", 2);
    }

    void GetAudio()
    {
        // The list and its capacity are reset so each call rebuilds the list from the current
        // scene. If several source names contain Music, the last one returned becomes
        // BackgroundSoundSource.
        AllOtherSoundEffect.Clear();
        AllOtherSoundEffect.Capacity = 0;
        AudioSource[] allAudioSources = FindObjectsOfType<AudioSource>();
        foreach (AudioSource ad in allAudioSources)
        {
            if (ad.name.Contains("Music"))
            {               
                BackgroundSoundSource = ad;  
            }
            else
            AllOtherSoundEffect.Add(ad);
        }

        AllOtherEffectOn_Off(UserCareerPrefs.isSound);
    }

    /// <summary>
    /// true mutes and false unmutes. Sources whose name contains the background source's name are
    /// skipped, and while BackgroundSoundSource is null no source is changed at all.
    /// </summary>
    void AllOtherEffectOn_Off(bool value)
    {
        if (value) {
            foreach (AudioSource ad in AllOtherSoundEffect)
            {
                if (BackgroundSoundSource != null)
                {
                    if (ad.name.Contains(BackgroundSoundSource.name))
                        continue;
                    else
                        ad.mute = true;
                }
            }
        }
        else if (!value) {
            foreach (AudioSource ad in AllOtherSoundEffect)
            {
                if (BackgroundSoundSource != null)
                {
                    if (ad.name.Contains(BackgroundSoundSource.name))
                        continue;
                    else
                        ad.mute = false;
                }
            }
        }
    }
        public void ButtonPressSound()
    {
        if(!gamePlayEffectsSource.isPlaying)
        gamePlayEffectsSource.PlayOneShot(ButtonPress);
    }

    /// <summary>
    /// Names are matched case-sensitively, and an unlisted name plays nothing. Most cases skip the
    /// sound while their source is busy, but Click always plays as a one-shot.
    /// </summary>
    public void playGameEffectSound(string Value)
    {
        switch(Value)
        {
            case "LevelUp":
                if (!gamePlayEffectsSource.isPlaying)
                gamePlayEffectsSource.PlayOneShot(levelUp);
                break;
            case "LevelComplete":
                if (!gamePlayEffectsSource.isPlaying)
                gamePlayEffectsSource.PlayOneShot(levelComplete);
                break;
            case "LevelFail":
                if (!gamePlayEffectsSource.isPlaying)
                gamePlayEffectsSource.PlayOneShot(levelFail);
                break;
            // This case uses EffectsSource, so a busy gamePlayEffectsSource doesn't block it.
            case "QuestComplete":
                    if (!EffectsSource.isPlaying)
                        EffectsSource.PlayOneShot(QuestComplete);
                break;
            case "Click":
                gamePlayEffectsSource.PlayOneShot(ButtonPress);
                break;
            case "PowerUp":
                if (!gamePlayEffectsSource.isPlaying)
                gamePlayEffectsSource.PlayOneShot(PowerUp);
                break;
            case "FightEffect" :
                if(!gamePlayEffectsSource.isPlaying)
                    gamePlayEffectsSource.PlayOneShot(FightSound);
                break;
            // Here Male becomes RunAudioSource's clip and occupies the running channel; the Male
            // case in playAnimalSound uses the effects source instead.
            case "Male":
                {
                    if(!RunAudioSource.isPlaying)
                    {
                        RunAudioSource.clip = Male;
                        RunAudioSource.Play();
                    }

                    break;
                }
            
        }
    }
    /// <summary>
    /// Cases that set a clip and call Play replace the effects source's clip, while one-shot cases
    /// leave it. Every guarded case is skipped while its source is playing. The dog case is lower
    /// case, so "Dog" matches nothing.
    /// </summary>
    public void playAnimalSound(string Value)
    {
        switch(Value)
        {
            case "Attack":
                if (!gamePlayEffectsSource.isPlaying)
                {
                    gamePlayEffectsSource.clip = Attack;
                    gamePlayEffectsSource.Play();
                }
               
                break;
            case "Attack2":
                if (!gamePlayEffectsSource.isPlaying)
                {
                    gamePlayEffectsSource.clip = Attack2;
                    gamePlayEffectsSource.Play();
                }
               
                break;
            case "Drink":
                if (!gamePlayEffectsSource.isPlaying)
                {
                    gamePlayEffectsSource.clip = WaterSound;
                    gamePlayEffectsSource.Play();
                }
                
                break;
            case "Eat":
                if (!gamePlayEffectsSource.isPlaying)
                {
                    gamePlayEffectsSource.clip = Eat;
                    gamePlayEffectsSource.Play();
                }
                break;
            case "DrinkingMilk":
                if (!gamePlayEffectsSource.isPlaying)
                {
                    gamePlayEffectsSource.clip = DrinkingMilk;
                    gamePlayEffectsSource.Play();
                }
                break;
            case "Eat1":
                if (!gamePlayEffectsSource.isPlaying)
                {
                    gamePlayEffectsSource.PlayOneShot(Eat1);
                }
                break;
            // RunFast and Run share RunAudioSource, so while one is playing the other cannot
            // start.
            case "RunFast":
                if (!RunAudioSource.isPlaying)
                {
                    RunAudioSource.clip = Run;
                    RunAudioSource.Play();
                }
               
                break;
            case "Run":
                if (!RunAudioSource.isPlaying)
                {
                    RunAudioSource.clip = trot;
                    RunAudioSource.Play();
                }

                break;
            // Stop only sets the clip to null; it doesn't call Stop on the source.
            case "Stop":
                {
                    RunAudioSource.clip = null;
                    break;
                }
            case "Pee":
                if (!gamePlayEffectsSource.isPlaying)
                {
                    gamePlayEffectsSource.clip = Pee;
                    gamePlayEffectsSource.Play();
                }
                break;
            case "dog":
                if (!gamePlayEffectsSource.isPlaying)
                    gamePlayEffectsSource.PlayOneShot(Dog);
                break;
            case "Dog2":
                if (!gamePlayEffectsSource.isPlaying)
                    gamePlayEffectsSource.PlayOneShot(Dog2);
                break;
            case "Cat":
                if (!gamePlayEffectsSource.isPlaying)
                    gamePlayEffectsSource.PlayOneShot(Cat);
                break;
            // Male and Female have no isPlaying guard, so they can overlap other sounds on the
            // same source.
            case "Male":
                gamePlayEffectsSource.PlayOneShot(Male);
                break;
            case "Female":
                gamePlayEffectsSource.PlayOneShot(Female);
                break;
        }
    }

    /// <summary>
    /// MuteSound stores isSound as true and UnMuteSound stores false; Start and GetAudio reapply
    /// this stored flag.
    /// </summary>
    public void MuteSound()
    {
        gamePlayEffectsSource.mute = true;
        AllOtherEffectOn_Off(true);
        UserCareerPrefs.isSound = true;
        UserCareerPrefs.Save();
    }

    public void UnMuteSound()
    {
        gamePlayEffectsSource.mute = false;

        AllOtherEffectOn_Off(false);
        UserCareerPrefs.isSound = false;
        UserCareerPrefs.Save();
    }

    public void MuteMusic() {
        BackgroundSoundSource.mute = true;
        UserCareerPrefs.isMusic = true;
        UserCareerPrefs.Save();
    }

    /// <summary>
    /// The menu track restarts from its beginning before the source is unmuted, whatever clip it
    /// held.
    /// </summary>
    public void UnMuteMusic() {
        PlayMenuBGSound();
        BackgroundSoundSource.mute = false;
        UserCareerPrefs.isMusic = false;
        UserCareerPrefs.Save();
    }

    public void PlayMenuBGSound()
    {
        BackgroundSoundSource.clip = menuBGSound;
        BackgroundSoundSource.Play();
    }

    /// <summary>
    /// Pause only mutes channels the player left on and saves nothing, so the stored setting
    /// survives the pause; UnMuteMusicForPause undoes it under the same checks.
    /// </summary>
    public void MuteMusicForPause()
    {
        if(!UserCareerPrefs.isMusic)
        BackgroundSoundSource.mute = true;

        if(!UserCareerPrefs.isSound)
        AllOtherEffectOn_Off(true);
    }

    public void UnMuteMusicForPause()
    {
        if(!UserCareerPrefs.isMusic)
            BackgroundSoundSource.mute = false;

        if(!UserCareerPrefs.isSound)
        AllOtherEffectOn_Off(false);

    }

    /// <summary>
    ///  set volume for all Audio source in the scene 
    ///  Volume = 1 for on , 0 for off
    /// </summary>
    public void setAllVolume(float value)
    {
      // Weather sources named WindSnowSound, WindRainSound or RainSound take value but never more
      // than 0.4, so 0 silences them and 1 brings them back at 0.4.
      foreach(AudioSource ad in AllOtherSoundEffect){
            if(ad.gameObject.name.Contains("WindSnowSound") || ad.gameObject.name.Contains("WindRainSound") || ad.gameObject.name.Contains("RainSound"))
            {
                if(value < 0.4f)
                    ad.volume = value;
                else
                    ad.volume = 0.4f;
            }
            else{
                ad.volume = value;
            }
        }

        // These two sources take value without a cap, and BackgroundSoundSource's volume is not
        // set directly here. With value 0.7, ordinary effects get 0.7 and weather sources 0.4.
        gamePlayEffectsSource.volume = value;
        RunAudioSource.volume = value;
    }

}
