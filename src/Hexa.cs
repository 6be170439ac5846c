using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A letter tile: pressing it, or dragging over it with the button held, selects it into Controller.word;
/// letting go hands the word to Controller.UserOnMouseUp.
/// </summary>
public class Hexa : MonoBehaviour {
	public Color color = new Color(1, 0.6f, 0);
	Controller controller;

	void Start () {
		controller = FindObjectOfType<Controller>();
	}
	void OnMouseDown () {
		Select();
	}
	void OnMouseEnter () {
		if (Input.GetMouseButton(0)) {
			Select();
		}
	}
	void OnMouseUp () {
		controller.UserOnMouseUp();
	}
	// The reverse of what UserOnMouseUp undoes for a wrong word.
	void Select () {
		if (!controller.Overlay.activeSelf) {
			return;
		}
		controller.word += transform.GetChild(1).GetComponent<Text>().text;
		transform.localScale = transform.localScale / 1.1f;
		transform.GetChild(0).GetComponent<Image>().color = color;
		transform.GetChild(1).GetComponent<Text>().color = Color.white;
		GetComponent<CircleCollider2D>().enabled = false;
		Vector3 from = controller.iBomberGo > 0 ? controller.BomberGo[controller.iBomberGo - 1].transform.position : transform.position;
		GetComponent<LineRenderer>().enabled = true;
		GetComponent<LineRenderer>().SetPosition(0, new Vector3(from.x, from.y, 5));
		GetComponent<LineRenderer>().SetPosition(1, new Vector3(transform.position.x, transform.position.y, 5));
		controller.BomberGoManager(gameObject);
	}
}
