/// <summary>
/// The actions sent to the tracking service, by name.
/// </summary>
public enum KPIElement
{
	Launched,
	GameOver,
	ReplayGame,
	ClickMoreGame,
	ShowLeaderBoard,
	NewHighScore,
	ShowAdmobVideoAds,
	ShowAdmobAds,
	ShopRestoreSuccessProduct,
	RemoveAdsSuccess,
	RemoveAdsCancled,
	RestoreIAPSuccess,
}
