/*
 * Runs one round of a pet-stacking game: a pet crosses the top of the screen, a tap drops it onto
 * the stack under mainBoard, and the next pet is dealt one second later. The flag petDropped lets
 * only one drop happen per dealt pet, and availablePetTypes is a pool that SpawnNextPet draws from
 * without repeats. When meetFinishedLine is raised, Update cancels the pending spawn, clears the
 * stack down to a fresh base pet and makes the game harder. GameOver stops every timer, makes the
 * pets cry and, after two seconds, shows the victory or game-over view. The class also shows stage
 * text effects and a loading overlay that gives up after 30 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManager : SingletonMono<GameManager> {
	public Transform mainBoard;
	public GameObject mainPlayUI;
	public GameObject loadingUI;
	public GameObject finishedLine;
	public GameObject bottomGround;
	/// <summary>
	/// The pet that is flying or has just been dropped; it is replaced on each spawn and by the
	/// base pet on each reset.
	/// </summary>
	public GameObject curPet;
	[HideInInspector]
	public bool gameFinished;
	[HideInInspector]
	public bool meetFinishedLine;
	[HideInInspector]
	public GameState gameState;
	[HideInInspector]
	public float scaleFactor;
	Dictionary<PetType, GameObject> petsDic = new Dictionary<PetType, GameObject>();
	/// <summary>
	/// Pet type numbers still to be dealt this stage; SpawnNextPet removes each one it deals and
	/// refills the pool when it is empty.
	/// </summary>
	List<int> availablePetTypes;
	/// <summary>
	/// True from a drop until the next spawn, so extra taps in between drop nothing.
	/// </summary>
	bool petDropped;
	/// <summary>
	/// Seconds a spawned pet takes to cross from one side to the other.
	/// </summary>
	float flyingTime;
	/// <summary>
	/// Most big pets allowed per stage; bigPetCount below counts those dealt so far in the stage.
	/// </summary>
	int bigPetNumber;
	int bigPetCount;
	int sizeLevel;
	GameObject curTextEffect;

	public bool IsPlaying
    {
        // Taps and finish-line handling pause while a view, dialog or loading overlay is up.
        get { return gameState == GameState.GamePlaying && !ViewManager.instance.IsShowingView && !DialogManager.instance.IsShowingDialog && !IsLoading; }
    }
	// Use this for initialization
	void Start () {
		//always detect scale game factor according to 16:9
		float screenRatio = (float)Screen.height / Screen.width;
		// Example: a 1920x1080 portrait screen gives 1.78/1.78 = 1.0; a 2436x1125 screen gives
		// about 2.17/1.78 = 1.22, so pets, text and spawn height grow on taller screens.
		scaleFactor = screenRatio/ 1.78f;
		curPet.SetActive (true);
		bigPetCount = 0;
		bigPetNumber = 0;
		sizeLevel = 0;
		flyingTime = 3;

		petsDic.Add (PetType.Cheetah, Resources.Load<GameObject> ("Prefabs/Pets/" + PetType.Cheetah));
		petsDic.Add (PetType.Cow, Resources.Load<GameObject> ("Prefabs/Pets/" + PetType.Cow));
		petsDic.Add (PetType.Fox, Resources.Load<GameObject> ("Prefabs/Pets/" + PetType.Fox));
		petsDic.Add (PetType.Horse, Resources.Load<GameObject> ("Prefabs/Pets/" + PetType.Horse));
		petsDic.Add (PetType.Monkey, Resources.Load<GameObject> ("Prefabs/Pets/" + PetType.Monkey));
		petsDic.Add (PetType.Panda, Resources.Load<GameObject> ("Prefabs/Pets/" + PetType.Panda));
		petsDic.Add (PetType.Pig, Resources.Load<GameObject> ("Prefabs/Pets/" + PetType.Pig));
		petsDic.Add (PetType.Rabbit, Resources.Load<GameObject> ("Prefabs/Pets/" + PetType.Rabbit));
		petsDic.Add (PetType.Tiger, Resources.Load<GameObject> ("Prefabs/Pets/" + PetType.Tiger));

		availablePetTypes = new List<int> ();
		for (int i = 1; i < 9; i++) {
			availablePetTypes.Add (i);
		}
	}
		

	void Update (){
		if(!IsPlaying)
			return;
		if (curPet != null) {
			// Ignores input while the current pet is more than 3 units off centre, such as a pet
			// still entering from the side.
			if (curPet.transform.position.x > 3 || curPet.transform.position.x < -3)
				return;
		}
		if (meetFinishedLine) {
			// Cancels the queued spawn so no new pet appears while the stack is being cleared.
			CancelInvoke ("SpawnNextPet");
			meetFinishedLine = false;
			StartCoroutine (ResetAvailablePets ());
			return;
		}
		if (Input.GetMouseButtonDown (0)) {
			HandleTouch (1, Camera.main.ScreenToWorldPoint (Input.mousePosition), TouchPhase.Began);
		}
	}		

	void HandleTouch(int touchFingerId, Vector3 touchPosition, TouchPhase touchPhase) {
		// A raycast with zero direction returns the collider lying under the tapped point, if any.
		RaycastHit2D hit = Physics2D.Raycast (touchPosition, Vector2.zero);
		if (hit && hit.collider.gameObject.tag == "Button") {
			Debug.LogError ("see that, I click a button. hehe!!!");
			return;
		}
		switch (touchPhase) {
		case TouchPhase.Began:
			if (!gameFinished) {
				// The first tap after a view hides that view, shows the play UI and also drops the
				// pet.
				if (!mainPlayUI.activeInHierarchy) {
					ViewManager.instance.HideView();
					mainPlayUI.SetActive (true);
				}
				DropFlyingPet ();
			}
			break;
		case TouchPhase.Ended:
			break;
		}
	}

	/// <summary>
	/// Each stage allows one more big pet, raises their possible size and shortens the crossing
	/// time by 0.15 s (3, 2.85, 2.7 ...), never below 0.15 s.
	/// </summary>
	void MakeGameHarder(){
		AudioManager.instance.PlayNextStageSound();
		ShowTextEffect (PetCubeTextEffect.NextStage);
		bigPetNumber++;
		sizeLevel++;
		bigPetCount = 0;
		flyingTime = Mathf.Max (flyingTime - 0.15f, 0.15f);
	}

	IEnumerator ResetAvailablePets(){
		// Each PetControl destroys its pet 0.3 s after its disappear animation starts, which the
		// wait below matches.
		for (int i = 0; i < mainBoard.childCount; ++i) {
			Transform child = mainBoard.GetChild (i);
			child.GetComponent<PetControl> ().PlayDisappearAnim ();
		}
		AudioManager.instance.PlayPetDisappearSound();
		yield return new WaitForSeconds (0.3f);

		float firstPetPosY = bottomGround.transform.position.y + 2f ;
		// The integer Random.Range excludes its maximum, so this gives 1 to 9.
		int rand = Random.Range (1, 10);
		curPet = null;
		float randX = Random.Range (-1.5f, 1.6f);
		curPet = (GameObject)Instantiate (petsDic [((PetType)rand)], new Vector3 (randX, firstPetPosY, 0), Quaternion.identity);
		curPet.transform.parent = mainBoard;
		curPet.GetComponent <BoxCollider2D>().enabled = true;
		curPet.GetComponent <PetControl> ().showIdle = true;
		// neverDestroy makes the base pet's landing count as a ground hit rather than a game over.
		curPet.GetComponent <PetControl> ().neverDestroy = true;
		curPet.GetComponent <PetControl> ().Drop (-1500f);
		petDropped = true;

		availablePetTypes.Clear ();
		for (int i = 1; i <= 9; i++) {
			availablePetTypes.Add (i);
		}
		// Removes the base pet's type from the refilled pool, so the first pet dealt differs from
		// it.
		availablePetTypes.Remove (rand);
		meetFinishedLine = false;
		Debug.LogError ("bbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbb");
		MakeGameHarder ();
		yield return new WaitForSeconds (1f);
		SpawnNextPet ();
	}

	public void ResetGame(bool spawnNextPet = false){
		CancelInvoke ("SpawnNextPet");
		gameFinished = false;
		meetFinishedLine = false;
		// Destroy takes effect at the end of the frame, so childCount does not shrink during this
		// loop.
		for (int i = 0; i < mainBoard.childCount; ++i) {
			Transform child = mainBoard.GetChild (i);
			Destroy (child.gameObject);
		}
		availablePetTypes.Clear ();
		for (int i = 1; i < 9; i++) {
			availablePetTypes.Add (i);
		}
		Debug.LogError ("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
		float firstPetPosY = bottomGround.transform.position.y + 2f ;
		curPet = (GameObject)Instantiate (petsDic [PetType.Tiger], new Vector3 (0, firstPetPosY, 0), Quaternion.identity);
		curPet.transform.parent = mainBoard;
		curPet.GetComponent <BoxCollider2D>().enabled = true;
		curPet.GetComponent <PetControl> ().showIdle = true;
		curPet.GetComponent <PetControl> ().neverDestroy = true;
		curPet.GetComponent <PetControl> ().Drop (-1500f);
		petDropped = true;
		flyingTime = 3;
		bigPetNumber = 0;
		bigPetCount = 0;
		sizeLevel = 0;
		// With true, the data is also reset and the first pet is dealt after 1 s; with false,
		// petDropped stays true and taps drop nothing.
		if (spawnNextPet) {  
			DataManager.instance.ResetData();
			Invoke ("SpawnNextPet", 1f);
		}
	}

	void DropFlyingPet(){
		if (petDropped)
			return;
		//play sound TapScreen
		AudioManager.instance.PlayTapScreenSound();

		float extraForce = 0 ;
		// The count includes the flying pet itself. Example: 3 children give 1500 - 2*100 = 1300,
		// applied as a downward impulse of -1300.
		int stackCount = mainBoard.childCount;
		if (stackCount > 0) {
			extraForce = 1500 - (stackCount - 1) * 100;
		}
		petDropped = true;
		if (curPet != null) {
			curPet.GetComponent <SmoothMove> ().StopMoving();
			curPet.GetComponent <PetControl> ().Drop (-extraForce);
		}
		// The finish line is shown from 0.5 s to 1 s after the drop; SpawnNextPet hides it again.
		StartCoroutine (DetectIfFinishGame ());
		Invoke ("SpawnNextPet", 1f);
	}

	void SpawnNextPet(){
		finishedLine.SetActive (false);
		petDropped = false;
		// A stage that outlasts the pool deals from every type again.
		if (availablePetTypes.Count == 0) {
			for (int i = 1; i <= 9; i++) {
				availablePetTypes.Add (i);
			}
		}
		// Takes a random entry out of the pool, so no type repeats until the pool is refilled.
		int rand = Random.Range (0, availablePetTypes.Count);
		PetType petType = (PetType)availablePetTypes [rand];
		availablePetTypes.RemoveAt (rand);
		rand = Random.Range (0, 2);
		// The same value serves as both x and y. Example: finish line at y 2 with scaleFactor 1
		// gives 2.8, so the pet crosses from (-2.8, 2.8) to (2.8, 2.8) or the other way.
		float _petPos = finishedLine.transform.position.y + 0.8f * scaleFactor;
		Vector3 positionR = new Vector3 (_petPos, _petPos, 0);
		Vector3 positionL = new Vector3 (-_petPos, _petPos, 0);
		curPet = null;
		if (rand > 0) {
			curPet = (GameObject)Instantiate (petsDic [petType], positionL, Quaternion.identity);
			curPet.transform.parent = mainBoard;
			curPet.GetComponent <SmoothMove> ().MoveToPosition (positionR, flyingTime);
		} else {
			curPet = (GameObject)Instantiate (petsDic [petType], positionR, Quaternion.identity);
			curPet.transform.parent = mainBoard;
			curPet.GetComponent <SmoothMove> ().MoveToPosition (positionL, flyingTime);
		}

		if (bigPetCount < bigPetNumber) {
			rand = Random.Range (0, 100);
			// Values 0–9 and 91–99 qualify, which is 19 of 100, so each spawn has a 19% chance
			// while the stage quota is not used up.
			if (rand < 10 || rand > 90) {
				bigPetCount ++;
				curPet.GetComponent <PetControl> ().SetupBigSize(sizeLevel);
			}
		}
	}

	void PetsCry(){
		// Only a pet that has not been dropped yet is removed; pets already on the stack stay and
		// cry.
		if (curPet != null && !petDropped) {
			Destroy (curPet); 
			curPet = null;
		}
		for (int i = 0; i < mainBoard.childCount; ++i) {
			Transform child = mainBoard.GetChild (i);
			child.GetComponent<PetControl> ().PlayCryAnim ();
		}
		petDropped = true;
	}

	public void GameOver(){
		// Pet and ground collisions can call this more than once; the flag makes only the first
		// call count.
		if (!gameFinished) {
			CancelInvoke ("ResetAvailablePets");
			CancelInvoke ("SpawnNextPet");
			// This also stops HideTextEffect, so the current text effect is destroyed by hand;
			// DoFinishGame is started afterwards, so it keeps running.
			StopAllCoroutines ();
			if (curTextEffect != null)
				Destroy (curTextEffect);
			//report game center
			GameCenterManager.instance.ReportScore(DataManager.instance.score);
			
			gameFinished = true;
			PetsCry ();
			StartCoroutine (DoFinishGame ());
		}
	}

	IEnumerator DoFinishGame(){
		// The pets cry for 2 s before a result view appears.
		yield return new WaitForSeconds(2f);
		if (DataManager.instance.score > DataManager.instance.BestScore) {
			DataManager.instance.BestScore = DataManager.instance.score;
			ViewManager.instance.ShowView (ViewIndex.VictoryView);
		} else {
			// When an ad is shown, the game-over view waits a further 0.5 s.
			if(AdsManager.instance.ShowAds ())
				yield return new WaitForSeconds(0.5f);
			ViewManager.instance.ShowView (ViewIndex.GameOverView);
		}
		yield return null;
	}

	IEnumerator DetectIfFinishGame(){
		yield return new WaitForSeconds (.5f);
		finishedLine.SetActive (true);
		yield return new WaitForSeconds (.5f);
		finishedLine.SetActive (false);
	}

	public void ShowTextEffect(PetCubeTextEffect textType, float moveTime = 0.3f){
		// The text effect appears at (0, 1.5) and grows from zero to 1.1 × scaleFactor over 0.5 s;
		// HideTextEffect waits those same 0.5 s, then lifts it 2 units over moveTime and destroys
		// it.
		GameObject tmpGO = Instantiate (DataManager.instance.dicTextEffect [textType]) as GameObject;
		tmpGO.transform.position = new Vector3(0f, 1.5f, 0f);
		tmpGO.transform.localScale = Vector3.zero;
		iTween.ScaleTo (tmpGO, iTween.Hash ("scale", 1.1f * Vector3.one * scaleFactor, "time", 0.5f, "easeType", iTween.EaseType.easeOutBounce));
		// Only the latest effect is tracked; earlier ones are destroyed by their own
		// HideTextEffect.
		curTextEffect = tmpGO;
		StartCoroutine (HideTextEffect(tmpGO, moveTime));
	}

	public IEnumerator HideTextEffect(GameObject target, float moveTime){
		yield return new WaitForSeconds (0.5f);
		Vector3 canvasPos = target.transform.position;
		canvasPos.y += 2;

		iTween.MoveTo (target, iTween.Hash ("position", canvasPos, "islocal", false, "time", moveTime, "easeType", iTween.EaseType.linear));
		yield return new WaitForSeconds (moveTime);
		Destroy (target);
	}

	public void ShowLoadingIndicator()
	{
		// Returning early here keeps a second 30 s timeout from being queued.
		if (IsLoading)
			return;
		loadingUI.SetActive (true);
		Invoke ("ConnectTimeout", 30);
	}

	public void HideLoadingIndicator()
	{
		CancelInvoke ("ConnectTimeout");
		loadingUI.SetActive (false);
	}

	public bool IsLoading
	{
		get { return loadingUI.activeInHierarchy; }
	}

	void ConnectTimeout(){
		CancelInvoke ("ConnectTimeout");
		loadingUI.SetActive (false);
		DialogManager.instance.ShowDialog(DialogIndex.BasicDialog, new BasicDialogParam("Request timeout!", null));
	}

	void OnDestroy(){
		// Stops a queued spawn from firing on a manager that is being destroyed.
		CancelInvoke ("SpawnNextPet");
	}
}
