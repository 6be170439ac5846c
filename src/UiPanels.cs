using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's panels; a panel is shown while its Animator's bool "anim" is true.
/// </summary>
public class UiPanels : MonoBehaviour {
	public GameObject uiQuit;
	public GameObject uiVote;
	public GameObject uiMenu;
	public GameObject uiStore;
	public GameObject uiNotify;
	public Animator uiTutorial;
	public GameObject[] uiResetSubjectPause;
	public Text uiSubjectTxt;
	public Text[] uiHintShadow;
	public Text[] uiCoinsStoreTxt;
	public string storePage;

	public void uiQuitPanels () {
		uiMenu.GetComponent<Animator>().SetBool("anim", false);
		uiVote.GetComponent<Animator>().SetBool("anim", false);
		uiStore.GetComponent<Animator>().SetBool("anim", false);
	}
	public void notifyOn (string s) {
		uiNotify.GetComponent<Text>().text = Fa.faConvert(s);
		uiNotify.GetComponent<Animator>().Play("notify");
	}
	// false opens the store, true closes it.
	public void uiStoreInitialize (bool b) {
		uiStore.GetComponent<Animator>().SetBool("anim", !b);
	}
	public void uiQuitYes () {
		Application.Quit();
	}
	public void uiVoteYes () {
		PlayerPrefs.SetInt("vote", 1);
		Application.OpenURL(storePage);
		uiVote.GetComponent<Animator>().SetBool("anim", false);
	}
}
