/*
 * Turns keyboard input into game actions each frame. Arrow keys set the character's horizontal
 * direction, Space asks for a jump, and E and P extend or retract every object tagged Handle.
 * Holding Shift shows the ability switcher in slow motion, and releasing Shift picks an ability.
 */
using UnityEngine;

public class InputControl : MonoBehaviour {
	public GameObject character;
	private CharacterMovement characterMovement;
	private GameObject[] handles;

	public Switcher switcher;

	void Awake() {
		// Handles are collected only once, so objects tagged Handle that are created later are not
		// reached by E and P.
		handles = GameObject.FindGameObjectsWithTag ("Handle");
		if (character) {
			characterMovement = character.GetComponent<CharacterMovement>();
		}
	}
	
	void checkSwitcherInput() {
		if (Input.GetKeyDown (KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.RightShift)) {
			switcher.gameObject.SetActive (true);
			// While time is scaled to 0.2, Switcher reads raw axis input, because it checks for a
			// time scale other than 1.
			Time.timeScale = 0.2f;
		}
		if (Input.GetKeyUp (KeyCode.LeftShift) || Input.GetKeyUp(KeyCode.RightShift)) {
			// The choice is applied while the switcher is still active, before it is hidden and
			// normal time is restored.
			switcher.selectAbility ();
			switcher.gameObject.SetActive (false);
			Time.timeScale = 1.0f;
		}
	}

	void Update () {
		if (character) {
			checkCharacterInput ();
		}

		checkSwitcherInput();
	}

	void checkCharacterInput() {
		// Left wins when both arrows are held. With neither held, none is sent on every frame.
		if (Input.GetKey (KeyCode.LeftArrow)) {
			characterMovement.ChangeHorizontalSpeed (Direction.left);
		} else if (Input.GetKey (KeyCode.RightArrow)) {
			characterMovement.ChangeHorizontalSpeed (Direction.right);
		} else {
			characterMovement.ChangeHorizontalSpeed (Direction.none);
		}
		
		if (Input.GetKeyDown (KeyCode.Space)) {
			characterMovement.TryToJump ();
		}
		
		if (Input.GetKeyDown (KeyCode.E)) {
			for (int i=0; i<handles.Length; i++) {
				handles [i].GetComponent<HandleExtractor>().Extract();
			}
		} else if (Input.GetKeyDown (KeyCode.P)) {
			for (int i=0; i<handles.Length; i++) {
				handles [i].GetComponent<HandleExtractor>().PullBack();
			}
		}
	}
}
