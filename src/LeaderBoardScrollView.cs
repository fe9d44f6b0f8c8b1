using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class LeaderBoardScrollView: MonoBehaviour {
	public int numVisibleRow = 6;
	public float lstItemHeight = 120;
	public float lstItemWidth = 620;

	public GameObject NoItemMessage;
	public Transform scrollBar;

	private RectTransform rectTranform;
	private GameObject rowPrefab;
	public Transform grid;
	public float RowXMargin;

	private List<Transform> temp;

	void InitComponents(){
		rectTranform = GetComponent<RectTransform>();
		rowPrefab =(GameObject) Resources.Load ("Prefabs/GUI/ranking_row", typeof(GameObject));
	}
	void ClearScrollView()
	{
		NoItemMessage.SetActive(false);
		for (int i = 0; i < grid.transform.childCount; i++)
		{
			Destroy(grid.transform.GetChild(i).gameObject);
		}
	}

	void ShowScrollBar(bool show)
	{
		if (show)
		{
			scrollBar.localScale = Vector3.one;
		}
		else
		{
			scrollBar.localScale = Vector3.zero;
		}
	}
	public void ShowScrollViewWithData(List<RankingInfo> lstData)
	{
		InitComponents ();
		int lstItemCount = lstData.Count;
		grid.GetComponent<RectTransform> ().offsetMin = Vector2.zero;
		grid.GetComponent<RectTransform> ().offsetMax = Vector2.zero;
		int index = 0;

		string userName = "0";
#if UNITY_EDITOR
		userName = Social.localUser.userName;
#elif UNITY_IOS
		userName = Social.localUser.userName;
#else
		userName = Social.localUser.userName;		
#endif
		for (int i = 0; i < lstItemCount; ++i) 
		{
			RankingInfo rankingData = lstData[i];

			GameObject objRow =(GameObject) Instantiate(rowPrefab, Vector3.zero, Quaternion.identity);
			objRow.transform.parent = grid;
			objRow.transform.localScale = Vector3.one;
			objRow.GetComponent<RectTransform>().sizeDelta = new Vector2(lstItemWidth, lstItemHeight);

			float y_positionItem = i * (-1) * lstItemHeight;				
			objRow.GetComponent<RectTransform>().anchoredPosition = new Vector3(RowXMargin, y_positionItem);	
			objRow.name = "lb_row_"+i;

			if (userName == rankingData.userName)
			{
				index = i;	
			}
			objRow.GetComponent<LeaderBoardDataListener>().StartLoadingRankingInfo(rankingData);
		} 

		if (lstItemCount > numVisibleRow) 
		{
			grid.GetComponent<RectTransform>().offsetMin = new Vector2(0, -lstItemHeight*lstItemCount);

			if (index >= numVisibleRow)
			{
				index = index - (numVisibleRow - 1);
				float posY = index * lstItemHeight;
				grid.GetComponent<RectTransform>().offsetMin += new Vector2(0, posY);
				grid.GetComponent<RectTransform>().offsetMax = new Vector2(0, posY);
			}
			ShowScrollBar(true);
		}
		else 
		{
			ShowScrollBar(false);
		}
	}
}
