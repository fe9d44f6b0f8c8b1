/*
 * Connects to Google Play Games, reports scores to one leaderboard and loads the top entries into
 * rankingData. Start logs a launch event, activates the platform and, when online, authenticates
 * the local user. In test mode, generated rows stand in for real data and the user counts as
 * connected. LoadGCRankingData fetches up to 100 all-time public top scores and builds ranked
 * rows, then GetGCUsers fills in names and avatars. The caller's callback receives the list, typed
 * as object.
 */
using UnityEngine;
using GooglePlayGames;
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

/// <summary>
/// One leaderboard row. Score and rank are kept as display strings.
/// </summary>
public class RankingInfo
{
    public string userId;
     public string userName;
     public string score;
	 public Sprite avatar;
     public string rank;
}

public class GameCenterManager : SingletonMono<GameCenterManager>
{
    /// <summary>
    /// The same ID is used both for reporting scores and for loading them.
    /// </summary>
    public const string IOS_LEADER_BOARD_ID = "YOUR_LEADERBOARD_ID";
    /// <summary>
    /// When true, the connection check and LoadGCRankingData skip the platform and use generated
    /// rows.
    /// </summary>
    public bool usingTestData = false;
    public List<RankingInfo> rankingData;

    public bool connectedWithGameCenter
    {
        get
        {
            if(usingTestData)
            {
                return true;
            }
			return PlayGamesPlatform.Instance.localUser.authenticated;
        }
    }

    #region initialize

    // Use this for initialization
    void Start()
    {
		KPIManager.instance.CallLogAction(KPIElement.Launched.ToString());
        //bật tracking log
        PlayGamesPlatform.DebugLogEnabled = true;
        //khởi tạo GameCenter
        PlayGamesPlatform.Activate();
		//no internet
        if (!Util.ConnectedToInternet())
        {
            // When offline, the platform is still activated, but neither test data generation nor
            // authentication runs.
            return;
        }

		if(usingTestData){
			GenerateTestRankingData ();
		}
		//google play authentication
        DoGCAuthenticate();
    }

    #endregion

    #region AUTHENTICATION
    //xác thực Google Play
    private void DoGCAuthenticate()
    {
        // Sign-in is requested only if the user is not already authenticated. The callback only
        // logs the result.
        if (!PlayGamesPlatform.Instance.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.Authenticate((bool success) =>
            {
                if (success)
                {
                    Debug.LogError("----------> iOS Google Play authenticate OK with user: " + Social.localUser.userName);
                }
                else
                {
                    Debug.LogError("---------> iOS Google Play authenticate Failed");
                }

                return;
            });
        }
    }
#endregion

    #region  UPDATE LEADERBOARD
    //report score lên game center
    public void ReportScore(long score)
    {
        // When the user is not signed in, the report is skipped with a log. Otherwise the result
        // arrives later in the callback.
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, IOS_LEADER_BOARD_ID, (bool success) =>
            {
                if (success)
                {
                    Debug.LogError("----------> iOS GC report score ok: " + score + "\n");
                }
                else
                {
                    Debug.LogError("-------------> iOS GC report score Failed: " + IOS_LEADER_BOARD_ID + "\n");
                }

            });

        }
        else
        {
            Debug.LogError("---------> Report score failed, iOS GC not authenticate yet");
        }

    }
#endregion

    #region LOAD LEADERBOARD DATA
    public void LoadGCRankingData(Action<object> successBlock = null)
    {
        if (usingTestData)
        {
            // Test mode hands back the existing list as it is, without clearing or reloading it.
            if (successBlock != null)
            {
                successBlock(rankingData);
            }
            return;
        }

        // Clearing keeps the same list object, so references to it given out earlier see the
        // reloaded rows.
        if(rankingData!=null)
        {
            rankingData.Clear();
        }else
        {
             rankingData = new List<RankingInfo>();
        }

        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
			// Asks for the top 100 all-time public scores. The lambda runs later, after this
			// method has returned.
			PlayGamesPlatform.Instance.LoadScores (IOS_LEADER_BOARD_ID, LeaderboardStart.TopScores, 100, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, (LeaderboardScoreData data) => {
            
                //lấy dữ liệu bảng ranking thành công
                // cap nhap leaderboard len giao dien
                if (data.Scores.Length > 0)
                {
					IScore[] scores = data.Scores;

                    Debug.LogError("--> GC found records: " + scores.Length);
                    string[] userIds = new string[scores.Length];

                    // retrieve scores
                    for (int i = 0; i < scores.Length; i++)
                    {

						Debug.LogError(IOS_LEADER_BOARD_ID+" --> user: " + scores[i].userID + " = " + scores[i].formattedValue);
                        userIds[i] = scores[i].userID;

                        RankingInfo _info = new RankingInfo();
                        _info.userId = userIds[i];
                        _info.score = scores[i].formattedValue;
                        // Rank comes from position in the returned order, so index 0 becomes "1"
                        // and index 4 becomes "5".
                        _info.rank = (i+1).ToString();

                        rankingData.Add(_info);
                    }
                    //lấy thông tin user dịch vụ game center
                    GetGCUsers(userIds, successBlock);

                }
                else if (successBlock != null)
                {
                    // With no scores, the callback gets the empty list directly and the user
                    // lookup is skipped.
                    successBlock(rankingData);
                }
			});


        }
        else
        {
            // On this path, the callback is not called.
            Debug.LogError("---------> Get leaderboard data  failed, google play not authenticate yet");
        }
    }

    private void GetGCUsers(string[] userIds, Action<object> successBlock = null)
    {
        if (Social.localUser.authenticated)
        {
            Social.LoadUsers(userIds, (IUserProfile[] userList) =>
            {
                //load user avatar image

                for(int i =0; i < userList.Length; i++)
                {
                    // Each returned profile is written into the row at the same index.
                    rankingData[i].userName = userList[i].userName;                  
                    Texture2D _avatar = userList[i].image;
                    if (_avatar != null)
                    {
                        // The whole texture becomes a sprite, with its pivot at the bottom-left
                        // corner.
                        rankingData[i].avatar = Sprite.Create(_avatar, new Rect(0, 0, _avatar.width, _avatar.height), Vector2.zero);
                    }
                    else
                    {
                        rankingData[i].avatar = null;
                    }

                }
                // The callback runs only after all rows have been updated. If the user is not
                // authenticated, it never runs.
                if (successBlock != null)
                {
                    successBlock(rankingData);
                }

            });
        }
    }
#endregion

    #region TEST USING DATA
    private void GenerateTestRankingData()
    {
        if(rankingData!=null)
        {
            rankingData.Clear();
        }else
        {
             rankingData = new List<RankingInfo>();
        }

        // Builds 20 rows in which user i gets score 16 - i. Scores therefore fall from 16 down to
        // -3, and ranks run from 1 to 20.
        for (int i = 0; i < 20; i++)
        {
            RankingInfo _info = new RankingInfo();
            _info.userId = i.ToString();
            _info.score = (16-i).ToString();
            _info.rank = (i + 1).ToString();
            _info.userName = "testUser " + i.ToString();

            rankingData.Add(_info);
        }
    }
    #endregion
}
