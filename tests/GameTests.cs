/*
 * Runs the game end to end through the host and the stubs: each case calls Launch, then drives the
 * game with Engine.Frame, Run, Program.Drag, Engine.Press or direct calls to game methods. Checks
 * read saved PlayerPrefs values, panels' anim bools, tile activity and text, and
 * TapsellPlus.banner. Engine, PlayerPrefs, Billing and TapsellPlus keep static state shared by
 * every case, which is why parallel runs are turned off. Ad results are checked right after the
 * call, since the ad stub answers synchronously.
 */
using System.Linq;
using TapsellPlusSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	Controller c;

	// A first launch, online, with no banner left from an earlier test.
	void Launch () {
		PlayerPrefs.DeleteAll();
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		TapsellPlus.HideStandardBannerAd();
		Billing.paid = false;
		c = Scene.Load();
	}

	static void Run (float seconds) {
		// Steps 0.1 s frames until seconds is reached, so Run(2) gives about twenty frames; the
		// float sum can add one more.
		for (float t = 0; t < seconds; t += 0.1f) {
			Engine.Frame(0.1f);
		}
	}

	GameObject Tile (int i) {
		return c.HexaParents.transform.GetChild(i).gameObject;
	}

	// The tiles of word w in the order that spells it: LevelHexPlacer lays the words out in order,
	// one of them reversed.
	int[] WordTiles (int w) {
		// Word w starts after the letters of the words before it: for words of 3, 3 and 4 letters,
		// word 1 covers tiles 3 to 5 and word 2 covers tiles 6 to 9.
		int from = c.words.Take(w).Sum(x => x.Length);
		int[] tiles = Enumerable.Range(from, c.words[w].Length).ToArray();
		string letters = string.Concat(tiles.Select(i => Tile(i).transform.GetChild(1).GetComponent<Text>().text));
		// Tile texts hold the plain letters, so a word laid out backwards fails this comparison
		// and its tiles are returned reversed.
		return letters == c.words[w] ? tiles : tiles.Reverse().ToArray();
	}

	void Play () {
		// The extra frame gives the objects LevelLoader makes their first Start and Update before
		// the test touches them.
		c.LevelLoader();
		Engine.Frame(0.1f);
	}

	bool Open (GameObject panel) {
		return panel.GetComponent<Animator>().GetBool("anim");
	}

	[Fact]
	public void LaunchGrantsCoinsOnTheFirstLaunchOnly () {
		Launch();
		Assert.Equal(1000, PlayerPrefs.GetInt("coins"));
		Assert.True(c.lvlStart.activeSelf);
		PlayerPrefs.SetInt("coins", 5);
		PlayerPrefs.SetInt("ADcounter", 7);
		// Loading again without DeleteAll acts as a later launch: saved coins stay and ADcounter
		// goes back to 0.
		Scene.Load();
		Assert.Equal(5, PlayerPrefs.GetInt("coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("ADcounter"));
	}

	[Fact]
	public void AdsAtLaunchFollowTheNetworkAndNoAd () {
		Launch();
		Assert.True(c.freeCoin.activeSelf);
		Run(2.5f);
		Assert.Null(TapsellPlus.banner);
		Run(0.6f);
		Assert.NotNull(TapsellPlus.banner);

		Launch();
		Application.internetReachability = NetworkReachability.NotReachable;
		c = Scene.Load();
		Run(4);
		Assert.False(c.freeCoin.activeSelf);
		Assert.Null(TapsellPlus.banner);

		Launch();
		PlayerPrefs.SetInt("noAD", 1);
		c = Scene.Load();
		Run(4);
		Assert.False(c.NoAdsButton.activeSelf);
		Assert.Null(TapsellPlus.banner);
	}

	[Fact]
	public void RewardedInterstitialGivesTenCoinsWhenClosed () {
		Launch();
		c.Ads.RequestInterstitial(true);
		// The stub answers the ad at once, so the ten coins are there when the call returns.
		Assert.Equal(1010, PlayerPrefs.GetInt("coins"));
		Assert.Equal("1010\nﻪﮑﺳ", c.Ui.uiCoinsStoreTxt[0].text);
	}

	[Fact]
	public void WithoutAnInterstitialTheFreeCoinFallsBackToAVideoThatGivesOneHintLetter () {
		Launch();
		Play();
		// An empty zone makes the stub's request fail, which sends the game down the video path.
		c.Ads.bannerInterstitial = "";
		c.Ads.RequestInterstitial(true);
		Assert.Equal(1, c.iHints);
		// The hint line is word 0's first letter followed by one space per word, shaped by Fa.
		Assert.Equal(Fa.faConvert(c.words[0][0] + string.Concat(Enumerable.Repeat(" ", c.words.Length))), c.Ui.uiHintShadow[0].text);
		Assert.Equal(1000, PlayerPrefs.GetInt("coins"));
	}

	[Fact]
	public void Item3GivesCoinsAndRemovesAds () {
		Launch();
		Run(4);
		c.shopItem("item3");
		Assert.Equal(16000, PlayerPrefs.GetInt("coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("noAD"));
		Assert.False(c.Ads.gameObject.activeSelf);
		Assert.Null(TapsellPlus.banner);
	}

	[Fact]
	public void EscapeTogglesTheQuitPanelAndItsConfirmQuits () {
		Launch();
		// With the menu open, one Escape opens the quit panel, closes the menu and hides Overlay;
		// a second Escape undoes this.
		c.Ui.uiMenu.GetComponent<Animator>().SetBool("anim", true);
		Engine.Press(KeyCode.Escape);
		Engine.Frame(0.1f);
		Assert.True(Open(c.Ui.uiQuit));
		Assert.False(Open(c.Ui.uiMenu));
		Assert.False(c.Overlay.activeSelf);
		Engine.Press(KeyCode.Escape);
		Engine.Frame(0.1f);
		Assert.False(Open(c.Ui.uiQuit));
		Assert.True(c.Overlay.activeSelf);
		c.Ui.uiQuitYes();
		Assert.True(Engine.quit);
	}

	[Fact]
	public void FaJoinsLettersAndReverses () {
		Assert.Equal("ﻪﮑﺳ", Fa.faConvert("سکه"));
		Assert.Equal("ﻥﺎﻧ ﻪﮑﺳ", Fa.faConvert("سکه نان"));
	}

	[Fact]
	public void LevelHexPlacerShufflesEveryLevelAndPlacesEachLetter () {
		Launch();
		for (int i = 0; i < c.levels.transform.childCount; i++) {
			Level l = c.levels.transform.GetChild(i).GetComponent<Level>();
			int at = 0, reversed = 0;
			foreach (string w in l.wordsss) {
				string part = l.Letters.Substring(at, w.Length);
				Assert.Contains(part, new[] { w, new string(w.Reverse().ToArray()) });
				reversed += part == w ? 0 : 1;
				at += w.Length;
			}
			Assert.Equal(1, reversed);
			Assert.Equal(l.Letters.Length, l.lettersPosition.Length);
			Assert.Equal(l.Letters.Length, l.lettersPosition.Distinct().Count());
		}
		// A line of cells whose three on the right end in a dead end, so a layout that goes right
		// starts over; every letter still stands next to the one before it.
		LevelHexPlacer placer = Object.FindObjectOfType<LevelHexPlacer>();
		placer.Cases = Enumerable.Range(-20, 24).Where(x => x != 0).Select(x => new Vector3(x, 0)).ToArray();
		// Each of ten runs from iletters 0 must leave neighbouring letters exactly 1 apart, to
		// four decimal places.
		for (int k = 0; k < 10; k++) {
			placer.iletters = 0;
			placer.autohexaposition();
			Vector3[] p = c.levels.transform.GetChild(0).GetComponent<Level>().lettersPosition;
			Assert.All(Enumerable.Range(1, p.Length - 1), i => Assert.Equal(1, Vector2.Distance(p[i - 1], p[i]), 4));
		}
	}

	[Fact]
	public void HexPlacerPlacesTheOtherTilesOnDistinctCells () {
		Launch();
		HexPlacer h = new GameObject("placer", typeof(HexPlacer)).GetComponent<HexPlacer>();
		LevelHexPlacer l = Object.FindObjectOfType<LevelHexPlacer>();
		h.letters = 8;
		h.distance = l.distance;
		h.Cases = l.Cases.Select(v => new Vector3(v.x, v.y)).ToArray();
		h.nearPosHighest = new Vector3[6];
		h.hex = c.splash;
		Engine.Frame(0.1f);
		// Eight positions yield seven clones; the line case below shows that positions[0] is the
		// centre, (0, 0).
		Assert.Equal(7, Engine.roots.Count(g => g.name == "splash(Clone)"));
		Assert.Equal(8, h.positions.Distinct().Count());
		// On a line of six cells the seventh tile finds no free cell and is left out.
		h = new GameObject("line", typeof(HexPlacer)).GetComponent<HexPlacer>();
		h.letters = 8;
		h.distance = l.distance;
		h.Cases = Enumerable.Range(1, 6).Select(x => new Vector3(x, 0)).ToArray();
		h.nearPosHighest = new Vector3[6];
		h.hex = c.animoji;
		Engine.Frame(0.1f);
		Assert.Equal(6, Engine.roots.Count(g => g.name == "animoji(Clone)"));
		// Positions 0 to 6 are the centre and the six line cells in order; no seventh clone is
		// made.
		Assert.Equal(Enumerable.Range(0, 7).Select(x => new Vector3(x, 0)), h.positions.Take(7));
	}

	[Fact]
	public void RightWordBurstsItsTiles () {
		Launch();
		Play();
		int[] tiles = WordTiles(1);
		Program.Drag(c, tiles);
		Run(2);
		Assert.True(c.wordsDone[1]);
		Assert.All(tiles, i => Assert.False(Tile(i).activeSelf));
		Assert.Equal("", c.word);
		Assert.True(c.Overlay.activeSelf);
	}

	[Fact]
	public void WrongWordRestoresItsTiles () {
		Launch();
		Play();
		// Two letters of word 0 and then one of word 1 spell no word; the checks run without a
		// frame, so the tiles come back at once.
		int[] tiles = WordTiles(0).Take(2).Concat(WordTiles(1).Take(1)).ToArray();
		Program.Drag(c, tiles);
		Assert.Equal("", c.word);
		Assert.Equal(0, c.iBomberGo);
		Assert.All(tiles, i => {
			Assert.True(Tile(i).activeSelf);
			Assert.Equal(1, Tile(i).transform.localScale.x, 4);
			Assert.True(Tile(i).GetComponent<CircleCollider2D>().enabled);
		});
	}

	[Fact]
	public void WinSavesCoinsAndMovesOnWithTheVotePromptAtAdCounter12 () {
		Launch();
		PlayerPrefs.SetInt("Levels", 4);
		Play();
		// An ADcounter of 12 at the win brings the vote prompt and leaves the counter at 1.
		PlayerPrefs.SetInt("ADcounter", 12);
		for (int w = 0; w < c.words.Length; w++) {
			Program.Drag(c, WordTiles(w));
			Run(3);
		}
		// Coins rise by one per letter found, which is why the expected total sums the word
		// lengths.
		Assert.Equal(1000 + c.words.Sum(w => w.Length), PlayerPrefs.GetInt("coins"));
		Assert.Equal(5, PlayerPrefs.GetInt("Levels"));
		Assert.True(c.lvlCounter.activeSelf);
		Assert.Equal("4", c.lvlCounter.transform.GetChild(1).GetComponent<Text>().text);
		Assert.True(Open(c.Ui.uiVote));
		Assert.Equal(1, PlayerPrefs.GetInt("ADcounter"));
		Assert.Equal(0, c.HexaParents.transform.childCount);
		// The next level played is the third source level built in Scene.Load.
		Play();
		Assert.Equal("سبز", c.words[1]);
	}

	[Fact]
	public void VoteConfirmRecordsTheVoteSoTheNextPromptIsAnAd () {
		Launch();
		Run(4);
		c.Ui.uiVote.GetComponent<Animator>().SetBool("anim", true);
		c.Ui.uiVoteYes();
		Assert.Equal(1, PlayerPrefs.GetInt("vote"));
		Assert.False(Open(c.Ui.uiVote));
		PlayerPrefs.SetInt("Levels", 3);
		Play();
		PlayerPrefs.SetInt("ADcounter", 12);
		// With the vote recorded, the same counter shows an ad instead, seen as a changed response
		// id.
		string shown = c.Ads._responseId;
		for (int w = 0; w < c.words.Length; w++) {
			Program.Drag(c, WordTiles(w));
			Run(3);
		}
		Assert.False(Open(c.Ui.uiVote));
		Assert.NotEqual(shown, c.Ads._responseId);
	}

	[Fact]
	public void ResetBringsBackEveryTile () {
		Launch();
		Play();
		Program.Drag(c, WordTiles(0));
		Run(1);
		c.ResetLevel();
		Run(4);
		Assert.All(Enumerable.Range(0, c.HexaParents.transform.childCount), i => Assert.True(Tile(i).activeSelf));
		Assert.DoesNotContain(true, c.wordsDone);
		Assert.Equal(0, PlayerPrefs.GetInt("reset"));
	}

	[Fact]
	public void HintsCostCoinsOrOpenTheStore () {
		Launch();
		Play();
		// One hint costs 100 coins; two cost 200 and, after a second of frames, bring the count
		// from 1 to 4.
		c.CoinsHints(1);
		Assert.Equal(1, c.iHints);
		Assert.Equal(900, PlayerPrefs.GetInt("coins"));
		c.CoinsHints(2);
		Run(1);
		Assert.Equal(4, c.iHints);
		Assert.Equal(700, PlayerPrefs.GetInt("coins"));
		PlayerPrefs.SetInt("coins", 150);
		c.CoinsHints(2);
		Assert.Equal(150, PlayerPrefs.GetInt("coins"));
		Assert.Equal(Fa.faConvert("به اندازه کافی سکه نداری :/"), c.Ui.uiNotify.GetComponent<Text>().text);
		Assert.True(Open(c.Ui.uiStore));
	}

	[Fact]
	public void BuyingCreditsOnlyWhenPaid () {
		Launch();
		// With Billing.paid false the purchase fails, leaving 1000 coins and a failure notice;
		// once paid, item2 adds 6000.
		c.buyItem("item1");
		Assert.Equal(1000, PlayerPrefs.GetInt("coins"));
		Assert.Equal(Fa.faConvert("خرید انجام نشد :("), c.Ui.uiNotify.GetComponent<Text>().text);
		Billing.paid = true;
		c.buyItem("item2");
		Assert.Equal(7000, PlayerPrefs.GetInt("coins"));
	}
}
