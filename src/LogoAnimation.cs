/*
 * Runs an intro scene. Start places a random NPC prefab under the DIED child at a fifth of its
 * scale. The public methods set Animator parameters on the player, principal and monster, play
 * sound clips and load MainMenuScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LogoAnimation : MonoBehaviour {

	public GameObject[] NPCs;
	public CharactersManager player, principal, monster;
	GameObject NPC;
	AudioSource source;
	// Start is called before the first frame update
	void Start () {
		// Integer Random.Range excludes the upper bound, so any index from 0 to Length-1 can be
		// picked.
		NPC = Instantiate (NPCs[Random.Range(0, NPCs.Length)], transform.Find("DIED"));
		NPC.transform.localScale /= 5f;
		NPC.transform.localPosition = Vector3.zero;

		source = GetComponent<AudioSource>();
	}

	public void Move () {
		player.GetComponent<Animator>().SetBool("walk", true);
		principal.GetComponent<Animator>().SetBool("walk", true);
	}

	public void Kick () {
		monster.GetComponent<Animator>().SetBool("beat", true);
		principal.GetComponent<Animator>().SetTrigger("boom");
	}

	public void Idle () {
		player.GetComponent<Animator>().SetBool("walk", false);
		monster.GetComponent<Animator>().SetBool("beat", false);

		monster.PlayAnimation("stay");
		player.PlayAnimation("stay");
	}

	public void LoadNewScene () {
		SceneManager.LoadScene("MainMenuScene");
	}

	public void PlaySound (AudioClip clip) {
		source.PlayOneShot(clip);
	}
}
