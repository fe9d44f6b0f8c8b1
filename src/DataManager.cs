/*
 * Holds the running score shown in the UI, plus a replay count, a remove-ads flag and a best score
 * kept in PlayerPrefs. The score is 1 after Start and after ResetData. Each UpdateScore call adds
 * to it, redraws the text and starts an iTween pulse whose completion callback restores the text's
 * scale. Text-effect prefabs are loaded from Resources once, into a dictionary keyed by effect
 * type.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DataManager : SingletonMono<DataManager> {
	public Text scoreText;
    [HideInInspector]
    public int score;

    public Dictionary<PetCubeTextEffect, GameObject> dicTextEffect;

    #region Properties

    public int replayCount
    {
        get
        {
            return PlayerPrefs.GetInt("PC_REPLAY_COUNT", 0);
        }
        set
        {
            PlayerPrefs.SetInt("PC_REPLAY_COUNT", value);
            PlayerPrefs.Save();
        }
    }

    private void Awake()
    {
        // Caps the frame rate at 60 frames per second.
        Application.targetFrameRate = 60;
    }

    // Use this for initialization
    void Start () {
        score = 1;
        LoadTextEffect();
    }

    public bool RemoveAds
    {
        get
        {
            // Any stored value above zero means ads were removed.
            return PlayerPrefs.GetInt("PC_REMOVE_ADS_KEY", 0) > 0;
        }
        set
        {
            // Only true is ever written, so once set, this property cannot clear the flag.
            if (value)
            {
                PlayerPrefs.SetInt("PC_REMOVE_ADS_KEY", 1);
                PlayerPrefs.Save();
            }
        }
    }

    public int BestScore
    {
        get
        {
            return PlayerPrefs.GetInt("PC_BEST_SCORE_KEY", 0);
        }
        set
        {
            PlayerPrefs.SetInt("PC_BEST_SCORE_KEY", value);
            PlayerPrefs.Save();
        }
    }

    #endregion

    public void UpdateScore(int _score = 1)
    {
        score += _score;
        scoreText.text = score.ToString();
        // Scales the score text to 1.5 times its size over 0.3 s. On completion,
        // ScaleScoreFinfished is called on this object and sets the scale back to one.
        iTween.ScaleTo(scoreText.gameObject, iTween.Hash("scale", 1.5f * Vector3.one, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.linear, "oncomplete", "ScaleScoreFinfished", "oncompletetarget", gameObject));

    }

    void ScaleScoreFinfished()
    {
        scoreText.GetComponent<RectTransform>().localScale = Vector3.one;
    }

    public void ResetData()
    {
        score = 1;
        scoreText.text = "1";
    }

    //load text effect
    private void LoadTextEffect()
    {
        //have load text effect
        if (dicTextEffect != null)
        {
            // The null check makes loading happen only once, even if this method is called again.
            return;
        }

        //init dictionary 
        dicTextEffect = new Dictionary<PetCubeTextEffect, GameObject>();

        // Each prefab path joins "Prefabs/Effects/text_" with the enum name, for example
        // "Prefabs/Effects/text_Perfect".
        dicTextEffect.Add(PetCubeTextEffect.Perfect, Resources.Load<GameObject>("Prefabs/Effects/text_" + PetCubeTextEffect.Perfect));
        dicTextEffect.Add(PetCubeTextEffect.NextStage, Resources.Load<GameObject>("Prefabs/Effects/text_" + PetCubeTextEffect.NextStage));
    }
}
