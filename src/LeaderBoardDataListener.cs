/*
 * Fills one leaderboard row. The child objects named name, score, rank, avatar and avatar_border
 * are looked up once in Awake, and StartLoadingRankingInfo writes a RankingInfo into them.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using UnityEngine.SocialPlatforms;

public class LeaderBoardDataListener : MonoBehaviour 
{
	RankingInfo rankingData;
	GameObject playerAvatarBorder;
	
	Text playerName;
	Text playerScore;
	Text rankingNumber;
	Image playerAvatar;

	public void InitComponents(){
		playerName = transform.Find("name").GetComponent<Text>();
		playerScore = transform.Find("score").GetComponent<Text>();
		rankingNumber = transform.Find("rank").GetComponent<Text>();
		playerAvatar = transform.Find ("avatar").gameObject.GetComponent<Image>();
		playerAvatarBorder = transform.Find ("avatar_border").gameObject;
	}

	
	void Awake () 
	{
		InitComponents ();
	}

	public void StartLoadingRankingInfo(RankingInfo data){
		rankingData = data;
		string playerNameText = data.userName;
		playerNameText = playerNameText.Trim();
		// Trimmed names longer than 13 characters are cut to 13 and get an ellipsis, so a
		// 20-character name shows as 16 characters.
		if (playerNameText.Length > 13){
			playerNameText = playerNameText.Substring(0, 13) + "...";
		}

		playerName.text = playerNameText;
		playerScore.text = data.score;
		rankingNumber.text = data.rank + ".";

		if(data.avatar != null) {
			playerAvatar.sprite = data.avatar;
		}		
	}
	
}
