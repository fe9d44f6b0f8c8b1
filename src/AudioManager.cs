/*
 * Plays one-shot sound effects at a volume stored in PlayerPrefs, so the setting survives
 * restarts. Each Play method spawns a temporary clip at the origin through PlayClipAtPoint instead
 * of using this object's AudioSource. Only the looping path and StopSound work with that
 * component. Reading SoundStatusSprite also pushes the stored volume into the component.
 */
using UnityEngine;

public class AudioManager : SingletonMono<AudioManager> {
    public Sprite sprSoundOn;
    public Sprite sprSoundOff;    

    public AudioClip buttonClick;
    public AudioClip tapScreen;
    public AudioClip petStack;
    public AudioClip gameOver;
    public AudioClip newHightScore;
    public AudioClip perfectSound;
    public AudioClip nextStage;
    public AudioClip petDisappear;
    public AudioClip purchaseSuccess;

    public float SoundVolume
    {
        get
        {
            // With nothing saved, the volume defaults to full (1). The setter saves at once so the
            // value is written to disk right away.
            return PlayerPrefs.GetFloat("PC_SOUND_VOLUME_KEY", 1);
        }
        set
        {
            PlayerPrefs.SetFloat("PC_SOUND_VOLUME_KEY", value);
            PlayerPrefs.Save();
        }
    }

    //get sound status sprite
    public Sprite SoundStatusSprite
    {
        get
        {
            //get audio source attach to object
            AudioSource audioSource = gameObject.GetComponent<AudioSource>();
            if (audioSource != null)
            {
                // Reading the sprite has a side effect: this line brings any attached source in
                // line with the current stored volume.
                audioSource.volume = SoundVolume;

            }
            //set sound sprite
            if (SoundVolume > 0)
            {
                // Any volume above zero counts as sound on, so only a stored 0 yields the off
                // sprite.
                return sprSoundOn;
            }
            return sprSoundOff;

        }
    }

#region Sound Methods

    public void PlayButtonClickSound()
    {
       AudioSource.PlayClipAtPoint(buttonClick, Vector3.zero, SoundVolume); 
    }

    public void PlayGameOverSound()
    {
       AudioSource.PlayClipAtPoint(gameOver, Vector3.zero, SoundVolume); 
    }

    public void PlayNewHightScoreSound()
    {
        AudioSource.PlayClipAtPoint(newHightScore, Vector3.zero, SoundVolume);
    }

    public void PlayPerfectSound()
    {
        AudioSource.PlayClipAtPoint(perfectSound, Vector3.zero, SoundVolume);
    }

    public void PlayPurchaseSuccessSound()
    {
        AudioSource.PlayClipAtPoint(purchaseSuccess, Vector3.zero, SoundVolume);
    }

    public void PlayNextStageSound()
    {
        AudioSource.PlayClipAtPoint(nextStage, Vector3.zero, SoundVolume);
    }

    public void PlayTapScreenSound()
    {
        AudioSource.PlayClipAtPoint(tapScreen, Vector3.zero, SoundVolume);
    }

    public void PlayPetDisappearSound()
    {
        AudioSource.PlayClipAtPoint(petDisappear, Vector3.zero, SoundVolume);
    }

    public void PlayPetStackSound()
    {
        AudioSource.PlayClipAtPoint(petStack, Vector3.zero, SoundVolume);

    }

    public void PlayPetFlyingSound()
	{
		
	}

    /// <summary>
    /// Reuses the AudioSource on this object or adds one if none exists, then loops the clip at the
    /// volume passed in rather than SoundVolume.
    /// </summary>
    private void PlayLoopSound(AudioClip sound, float volume)
    {
       
        AudioSource _audioSource = gameObject.GetComponent<AudioSource>();

        if (_audioSource == null)
        {
            _audioSource = gameObject.AddComponent<AudioSource>();
        }

        _audioSource.clip = sound;
        _audioSource.volume = volume;
        _audioSource.loop = true;
        _audioSource.Play();
    }
#endregion

#region Stop Methods

    public void StopSound()
    {
        AudioSource _audioSource = gameObject.GetComponent<AudioSource>();
        if (_audioSource != null)
        {
            // The component is destroyed rather than stopped, so the next looping sound goes
            // through the AddComponent branch and gets a fresh source.
            Destroy(_audioSource);
        }
    }
 #endregion
   
}
