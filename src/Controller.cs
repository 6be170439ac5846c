/*
 * Runs the word puzzle. LevelLoader lays out a level's letter tiles, and tile picks from Hexa fill
 * word and BomberGo. UserOnMouseUp then either undoes the selection or runs BoomBoom, which clears
 * the tiles and detects a win. Hexa ignores input while Overlay is inactive, so each step turns
 * Overlay off while it works. Coins are the saved "coins" key plus iCoin, which holds this level's
 * earnings until a win saves them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TapsellPlusSDK;
using UnityEngine;
using UnityEngine.UI;
public class Controller : MonoBehaviour {
	//--------------------------------------Ad
	public AD Ads;

	//---------------------------------------------ui
	public UiPanels Ui;
	//---------------------------------------------Music
	public MusicManager Music;

	public GameObject cam;

	public GameObject Overlay;

	public string word;
	public GameObject[] BomberGo = new GameObject[99];
	public string[] words;
	public bool[] wordsDone;
	public bool win;

	public int iHints;

	public int iBomberGo;

	public GameObject HexaParents;

	public GameObject Hexa;
	public GameObject levels;
	//-------------------------------------------lvls
	public GameObject lvlStart;
	public GameObject lvlCounter;
	public GameObject lvlMonster;
	//-------------------------------------------animations
	public GameObject splash;
	public GameObject animoji;
	//-------------------------------------------store
	public GameObject ingool;
	public int iCoin;
	//-------------------------------------------iiiiiiii
	public bool canIhint;
	public bool canIhint2;
	//-------------------------------------------cafemyket
	public string myket = "YOUR_MYKET_PUBLIC_KEY";
	public GameObject cafemyket;
	public string init;
	public GameObject NoAdsButton;
	public GameObject freeCoin;
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt("itsFirstTimeUserInstallTheGame") == 0) {
			PlayerPrefs.SetInt("itsFirstTimeUserInstallTheGame", 1);
			PlayerPrefs.SetInt("coins", 1000);
		}
		// ADcounter restarts at zero on every launch, so the ad schedule in BoomBoom counts only
		// this session's wins.
		PlayerPrefs.SetInt("ADcounter",0);
		lvlStart.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (Ui.uiQuit.GetComponent<Animator>().GetBool("anim")) {
				Ui.uiQuit.GetComponent<Animator>().SetBool("anim",false);
				Music.mSwipeOut();
Overlay.SetActive(true);

			}else{
				Ui.uiQuitPanels();
				Ui.uiQuit.GetComponent<Animator>().SetBool("anim",true);
				Music.mSwipeIn();
				Overlay.SetActive(false);

			}
		}
		if (Input.GetKeyDown(KeyCode.H)) {
			iHints++;
			HintiWahanto();
		}
		if (Input.GetKeyDown(KeyCode.I)) {
			Instantiate(ingool , new Vector3(0,-11,0), Quaternion.identity);
		}
	}
	public void LevelLoader () {
		// Levels wraps over the level children: with Levels at 7 and five children, child 2 is
		// loaded.
		Level level = levels.transform.GetChild(PlayerPrefs.GetInt("Levels") % levels.transform.childCount).GetComponent<Level>();
		words = level.wordsss;
		wordsDone = new bool[words.Length];
		win = false;
		iHints = 0;
		canIhint = true;
		canIhint2 = true;
		// Letters[i] goes on the tile at lettersPosition[i], so Letters must be at least as long;
		// child 1 of each tile holds its Text.
		for (int i = 0; i < level.lettersPosition.Length; i++) {
			GameObject g = Instantiate(Hexa, level.lettersPosition[i], Quaternion.identity, HexaParents.transform);
			g.transform.GetChild(1).GetComponent<Text>().text = level.Letters[i].ToString();
		}
		Ui.uiSubjectTxt.text = Fa.faConvert(level.Subject);
		Ui.uiTutorial.transform.GetChild(0).GetComponent<Text>().text = Fa.faConvert(level.tutorialTxt);
		if (level.tutorialTxt != "") {
			Ui.uiTutorial.SetBool("anim", true);
		}
		for (int i = 0; i < Ui.uiResetSubjectPause.Length; i ++) {
			Ui.uiResetSubjectPause[i].GetComponent<Animator>().SetBool("anim", level.tutorialResetSubjectPause[i]);
		}
		lvlStart.SetActive(false);
		lvlCounter.SetActive(false);
		Overlay.SetActive(true);
		HintiWahanto();
	}
	public void ResetLevel () {
		StartCoroutine(Reseter());
	}
	public void UserOnMouseUp () {
		if (word.Length >= 1 && win == false) {
			Overlay.SetActive(false);
			bool b = false;
			for (int i = 0; i < words.Length; i++) {
				// Every unsolved entry equal to word is marked, so one selection solves a
				// duplicated word; an already solved word counts as wrong.
				if (word == words[i] && wordsDone[i] == false) {
					
					b = true;
					wordsDone[i] = true;
				}
			}
			if (b == true) {
				StartCoroutine(BoomBoom());
			}else{
				Music.mWrong();
				cam.GetComponent<Animator>().Play("camera-shake");
				for (int i = 0; i < iBomberGo; i ++) {
					// This reverses Hexa.Select: it scales back up by the 1.1 that Select divided
					// by, restores the colours and collider, and collapses the line onto the tile.
					BomberGo[i].transform.localScale = BomberGo[i].transform.localScale * 1.1f;
					BomberGo[i].transform.GetChild(0).GetComponent<Image>().color = Color.white;
					BomberGo[i].transform.GetChild(1).GetComponent<Text>().color = Color.black;
					BomberGo[i].GetComponent<CircleCollider2D>().enabled = true;
					BomberGo[i].GetComponent<LineRenderer>().enabled = false;


					BomberGo[i].GetComponent<LineRenderer>().SetPosition(0, new Vector3(BomberGo[i].transform.position.x,BomberGo[i].transform.position.y,5));
						BomberGo[i].GetComponent<LineRenderer>().SetPosition(1, new Vector3( BomberGo[i].transform.position.x,BomberGo[i].transform.position.y,5));

				}
				iBomberGo = 0;
				Overlay.SetActive(true);
			}
			word = "";
		 }
	}
	public void BomberGoManager (GameObject hexa) {
BomberGo[iBomberGo] = hexa;
		iBomberGo++;
		Music.mHexa();
	}
	public IEnumerator BoomBoom () {
		yield return new WaitForSeconds(0.1f);
		float timer = 0.1f;
		for (int i = 0; i < iBomberGo; i ++) {
			GameObject newSplash = Instantiate(splash, BomberGo[i].transform.position,Quaternion.identity);
			newSplash.transform.Rotate(0,0,UnityEngine.Random.Range(-151f, 151f));
			Music.mSplash();
			// Each cleared letter adds one pending coin, but only once Levels is 4 or more.
			if (PlayerPrefs.GetInt("Levels") >= 4) {
				iCoin++;
			}
			BomberGo[i].SetActive(false);
			yield return new WaitForSeconds(timer);
			
		}
		Instantiate(animoji, BomberGo[iBomberGo - 1].transform.position,Quaternion.identity);
		Music.mAnimoji();
		iBomberGo = 0;
		HintiWahanto();
		CoinsHints(0);
		bool b = false;
		for (int i = 0; i < words.Length; i++) {
			if (wordsDone[i] == false) {
				b = true;
			}
		}
		if (b == false) {
			win = true;
			Ui.uiSubjectTxt.text = "";
			int icoin = PlayerPrefs.GetInt("coins");
			
			icoin += iCoin;
			iCoin = 0;
			PlayerPrefs.SetInt("coins", icoin);
			
			canIhint = false;
			GameObject[] g = new GameObject[HexaParents.transform.childCount];
			for (int i = 0; i < g.Length; i++) {
				g[i] = HexaParents.transform.GetChild(i).gameObject;
			}
			
				for (int i = 0; i < g.Length; i++) {
					Destroy(g[i]);
				}
			yield return new WaitForSeconds(1.5f);
			Vector3 v = cam.transform.position;
			v.z = 0;
			lvlCounter.transform.position = v;
			lvlCounter.transform.GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetInt("Levels").ToString();
			PlayerPrefs.SetInt("Levels",PlayerPrefs.GetInt("Levels") + 1);
			Music.mWin();
			cam.GetComponent<camera>().AutoScreenSizer(5,7.7f);
			if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork) {
				// Levels is already incremented here. A read of 6 requests an interstitial, and a
				// read of 12 shows the vote panel (if "vote" is 0) or an interstitial and then
				// resets. The increment runs every time, so after a reset the counter holds 1.
				if (PlayerPrefs.GetInt("Levels") >= 3) {
					if (PlayerPrefs.GetInt("ADcounter") == 6) {
						Ads.RequestInterstitial(false);
					}
					if (PlayerPrefs.GetInt("ADcounter") == 12) {
						if (PlayerPrefs.GetInt("vote") == 0) {
							Ui.uiVote.GetComponent<Animator>().SetBool("anim",true);
							Music.mSwipeIn();
							Overlay.SetActive(false);
						}else{
							Ads.RequestInterstitial(false);
						}
						PlayerPrefs.SetInt("ADcounter",0);
					}
					PlayerPrefs.SetInt("ADcounter",PlayerPrefs.GetInt("ADcounter")+1);
				}
			}
			lvlCounter.SetActive(true);
			Ui.uiMenu.GetComponent<Animator>().SetBool("anim",false);
			
			Ui.uiTutorial.SetBool("anim",false);
			for (int i = 0; i < Ui.uiResetSubjectPause.Length; i ++) {
				if (Ui.uiResetSubjectPause[i].activeInHierarchy && Ui.uiResetSubjectPause[i].GetComponent<Animator>().GetBool("anim")) {
					Ui.uiResetSubjectPause[i].GetComponent<Animator>().SetBool("anim", false);
				}
			}
		}else{
			Overlay.SetActive(true);
		}
		}
		/// <summary>
		/// The "reset" key stays 1 until the animation ends. Solved words are cleared but iHints is
		/// kept, so the same number of letters stays revealed, counted from the first word.
		/// </summary>
		public IEnumerator Reseter () {
			PlayerPrefs.SetInt("reset", 1);
			Overlay.SetActive(false);
		for (int i = 0; i < wordsDone.Length; i++) {
			wordsDone[i] = false;
		}
			win = false;
			HintiWahanto();
		int r = 0;
		// Active tiles splash and vanish 0.1 s apart; every tile then returns to the unselected
		// look, with scale set to exactly 1.
		while (r < HexaParents.transform.childCount) {
			GameObject g = HexaParents.transform.GetChild(r).gameObject;
				if (g.activeInHierarchy) {
					GameObject newSplash = Instantiate(splash, g.transform.position,Quaternion.identity);
			newSplash.transform.Rotate(0,0,UnityEngine.Random.Range(-151f, 151f));
				Music.mSplash();
					g.SetActive(false);
				yield return new WaitForSeconds(0.1f);
				}
				g.transform.localScale = new Vector3(1,1,1);
				g.transform.GetChild(0).GetComponent<Image>().color = Color.white;
				g.transform.GetChild(1).GetComponent<Text>().color = Color.black;
				g.GetComponent<CircleCollider2D>().enabled = true;
				g.GetComponent<LineRenderer>().enabled = false;


				g.GetComponent<LineRenderer>().SetPosition(0, new Vector3(g.transform.position.x,g.transform.position.y,5));
						g.GetComponent<LineRenderer>().SetPosition(1, new Vector3( g.transform.position.x,g.transform.position.y,5));
				
				r++;
			}
			yield return new WaitForSeconds(0.5f);
			Music.mmHexaRepeat();
			for (r = 0; r < HexaParents.transform.childCount; r ++) {
				HexaParents.transform.GetChild(r).gameObject.SetActive(true);
				yield return new WaitForSeconds(0.1f);
			}
			Music.mmHexaRepeat();
			Overlay.SetActive(true);
PlayerPrefs.SetInt("reset", 0);
		}
		public void Hints1 () {
						
			iHints++;
				HintiWahanto();
		}
		public void Hints2 () {
			StartCoroutine(Hints21());
		}
		IEnumerator Hints21 () {
			// Up to three hints, 0.3 s apart, and none once canIhint goes false. CoinsHints sets
			// canIhint2 false at purchase and it stays false until here, which blocks a second
			// pack in the meantime.
			for (int i = 0; i < 3; i++) {
				if (canIhint) {
					iHints++;
					HintiWahanto();
					yield return new WaitForSeconds(0.3f);
				}
			}
			canIhint2 = true;
		}
		/// <summary>
		/// Hint letters are handed out in word order. A solved word uses up its share of iHints
		/// unseen, and each unsolved word shows its revealed prefix plus a space. For "ab" and "cd"
		/// with iHints 3 the text is "ab c ", or "c " once "ab" is solved.
		/// </summary>
		public void HintiWahanto () {
			string c ="";
			int i =0;
			for (int j = 0; j < words.Length; j++) {
					if (wordsDone[j]) {
						for (int jj = 0; jj < words[j].Length; jj++) {
						if (i < iHints) {
							i++;
						}
					}
					}else{
						for (int jj = 0; jj < words[j].Length; jj++) {
						if (i < iHints) {
							c += words[j][jj];
							
							i++;
						
						}
					}
						c += " ";
					}
			}
			Ui.uiHintShadow[0].text = Fa.faConvert(c);
			Ui.uiHintShadow[1].text = Fa.faConvert(c);
		
			int x = 0;
			for (int j = 0; j < words.Length; j++) {
				x += words[j].Length;
			}
			// When iHints reaches the total letter count, canIhint goes false, which ends both
			// paid hint kinds.
			if (iHints == x) {
				canIhint = false;
			}
			CoinsHints(0);
		}
		public void CoinsHints (int i) {
			// 0 only refreshes the coin text, 1 buys one hint for 100, and 2 buys the three-hint
			// pack for 200.
			if (i != 0) {
				if (i == 1) {
					// This unbraced if controls the whole if/else below it, so with canIhint false
					// a purchase does nothing and shows no notice.
					if (canIhint)
						if (PlayerPrefs.GetInt("coins") + iCoin >= 100) {
							PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 100);
							Hints1 ();
						}else{
							Ui.notifyOn("به اندازه کافی سکه نداری :/");
							Ui.uiStoreInitialize(false);
						}
				}
				if (i == 2) {
					if (canIhint && canIhint2)
						if (PlayerPrefs.GetInt("coins") + iCoin >= 200) {
							PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 200);
							canIhint2 = false;
							Hints2 ();

						}else{
							Ui.notifyOn("به اندازه کافی سکه نداری :/");
							Ui.uiStoreInitialize(false);
						}
				}
			}
			// A negative saved balance is moved into pending coins: with 60 saved and iCoin 50, a
			// 100 hint leaves -40 saved, then iCoin 10 and 0 saved.
			if (PlayerPrefs.GetInt("coins") < 0) {
			iCoin += PlayerPrefs.GetInt("coins");
			PlayerPrefs.SetInt("coins",0);
		}
		Ui.uiCoinsStoreTxt[0].text = (PlayerPrefs.GetInt("coins") + iCoin).ToString() + "\nﻪﮑﺳ";
		}

public void buyItem (string name) {
	if (Billing.Purchase(myket, name)) {
		shopItem(name);
	}else{
		Ui.notifyOn("خرید انجام نشد :(");
	}
}
/// <summary>
/// Unknown names add nothing but still refresh the balance and show the success notice.
/// </summary>
public void shopItem (string name) {
  if (name == "item1") {
	  PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 1000);
  }
  if (name == "item2") {
	  PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 6000);
  }
  // Besides coins, this item sets noAD, which AD reads, and deactivates Ads, which hides the
  // banner through AD.OnDisable.
  if (name == "item3") {
	  PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 15000);
	  PlayerPrefs.SetInt("noAD",1);
	  NoAdsButton.SetActive(false);
	  Ads.gameObject.SetActive(false);
  }
  if (name == "freecoin") {
	  PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 10);
  }
  CoinsHints(0);
  Ui.notifyOn("شارژ شدی :)");
}
}
