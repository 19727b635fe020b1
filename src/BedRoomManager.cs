/*
 * Lays out every card sprite from Resources as a child of circle. Once about a second has passed,
 * if the player has no fruits, it opens dialog 0 a single time and sets the characters' current
 * interactive to the GoToSchool object.
 */
using UnityEngine;

public class BedRoomManager : MonoBehaviour {

	public GameObject cardPrefab;
	public Transform circle;
	bool change;
	float startGame = 1f;
	// Start is called before the first frame update
	void Start () {
		int i = 0;
		Sprite[] s = Resources.LoadAll <Sprite>("Sprites/Items/Cards");
		foreach (Sprite spr in s) {
			GameObject g = Instantiate (cardPrefab, circle);
			g.GetComponent<SpriteRenderer>().sprite = spr;
			float r = 14 * (i + 1);
			g.name = spr.name;
			// r is 14*(i+1) radians. The positions fall on an ellipse 5 units wide and 2.5 units
			// tall, centred at (0,-3).
			g.transform.position = new Vector2 (Mathf.Sin(r) * 2f, Mathf.Cos(r)) * 2.5f + new Vector2 (0, -3f);
			g.transform.localScale *= 5f;
			// This undoes the scale-up, so the collider keeps its world size.
			g.GetComponent<BoxCollider2D>().size /= 5f;
			i++;
		}
	}
	
	// Update is called once per frame
	void Update () {
		startGame-= Time.deltaTime;
		if (!change && startGame < 0f && GameControllers.instance.valutes.fruits == 0) {
			change = true;
			ShowMessage (0);
		}
	}

	public void ShowMessage (int id) {
		GameManager.instance.ShowDialogWindow (true);
		FindObjectOfType<CharactersController>().currentInteractive = GameObject.Find("GoToSchool").GetComponent<InteractiveManager>();
		FindObjectOfType<CharactersController>().ResetMove();
		GameManager.instance.UpdateDialog(id);
	}
}
