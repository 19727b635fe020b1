/*
 * Types a message into the sibling Text one character at a time, with a click sound on every third
 * character and the endType clip at the end. SetMessage stops any running typing coroutine, clears
 * the text and restarts TypeText. A screen tap once more than three characters have been handled
 * cuts the typing short. UpdateMessage then shows the whole message, with the markup codes turned
 * into rich-text tags.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

//класс для анимированного текста.
public class AutoText : MonoBehaviour {
	public float letterPause = 0.02f;
	int currentLetter;
	Text text;
	Coroutine coroutine;
	string message;
	AudioSource source;
	public AudioClip endType;
	// Use this for initialization
	void Start () {
		Init ();
	}

	void Init () {
		text = GetComponent<Text>();
		source = GetComponent<AudioSource>();
	}

	public void SetMessage (string m) {
		if (!text) {
			Init ();
		}
		message = m;
		if (coroutine != null) {
			StopCoroutine (coroutine);
		}
		text.text = string.Empty;
		coroutine = StartCoroutine (TypeText());
	}

	void Update () {
		if (currentLetter > 3) {
			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) {
				StopCoroutine (coroutine);
				UpdateMessage ();
			}
		}
	}

	void UpdateMessage () {
		message = message.Replace("~", string.Empty);
		message = message.Replace(@"\h", "<color=#00ffffff>");
		message = message.Replace(@"/h", "</color>");
		message = message.Replace(@"\b", "<b>");
		// The lookbehind skips a "/b" that directly follows "<", so a "</b>" tag that is already
		// in the message is left as it is.
		message = Regex.Replace(message, "(?<!<)/b", "</b>");
		text.text = message;
	}

	IEnumerator TypeText () {
		currentLetter = 0;
		foreach (char letter in message.ToCharArray()) {
			// A '~' adds no character but holds the typing for one extra second. It still counts
			// towards currentLetter.
			if (letter == '~') {
				yield return new WaitForSecondsRealtime(1f);
			} else {
				text.text += letter;
			}

			// Sounds at currentLetter 0, 3, 6 and so on.
			if (currentLetter % 3 == 0) {
				source.Play();
			}

			yield return new WaitForSecondsRealtime(letterPause);
			currentLetter++;
		}
		UpdateMessage ();
		source.PlayOneShot (endType);
	}
}
