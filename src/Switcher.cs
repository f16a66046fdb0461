/*
 * Radial ability picker. Start initialises the parent's MindStateMachine and places num_ability
 * copies of the ability prefab around a circle, each showing its own sprite. Update turns the axis
 * direction into an angle and a slot, then highlights that slot with the sprite half a sheet
 * further on. selectAbility switches the machine to the slot's index, or to IDLE when no direction
 * was given.
 */
using UnityEngine;
using System.Collections;

public class Switcher : MonoBehaviour {
	ArrayList abilities;
	public GameObject ability;
	public int num_ability = 10;
	float distance = 1.2f;
	float h = 0;
	float v = 0;
	
	public int numberOfSprites;
	public Vector2 textureSize;
	public Vector2 spriteSize;
	public int spritePerRow;

	public bool is_changing = false;
	GameObject last;
	MeshFilter lastFilter;
	int lastIndex;

	MindStateMachine stateMachine;

	void Start () {
		this.gameObject.SetActive(false);
		stateMachine = this.transform.parent.gameObject.GetComponent<MindStateMachine>();
		stateMachine.Initialize ();

		abilities = new ArrayList ();

		if (ability) {
			for (int i = 0; i < num_ability; i++) {
				GameObject new_ability = Instantiate(ability) as GameObject;
				new_ability.transform.position = this.transform.position;
				new_ability.transform.parent = transform;
				abilities.Add(new_ability);
			}

			drawAbility();
		}
	}

	void drawAbility() {
		for (int i = 0; i < abilities.Count; i++) {
			GameObject item = abilities[i] as GameObject;
			item.transform.localPosition -= transform.up * distance;
			// Slot i is rotated by i*(360/count) degrees using integer division, so 10 slots step
			// 36 degrees and 7 slots step 51 degrees.
			item.transform.RotateAround(transform.position, transform.up, i * (360/abilities.Count));
			MeshFilter f = item.GetComponent<MeshFilter>();
			f.mesh.uv = Represent(i);
		}
	}

	public void selectAbility() {
		// Without axis input since the last selection, IDLE is chosen, which runs the current
		// ability's exit.
		if (!is_changing) {
			stateMachine.ChangeState(MindStates.IDLE);
		} else {
			is_changing = false;
			stateMachine.ChangeState((MindStates)(lastIndex));
		}
		Debug.Log (stateMachine.currentState);
	}

	void Update() {
		if (lastFilter) {
			// Restores the previous frame's slot to its normal sprite before choosing again.
			lastFilter.mesh.uv = Represent(lastIndex);
		}
		// Raw axis values are read whenever time is scaled, as during InputControl's Shift
		// slow-down.
		h = (Time.timeScale != 1.0f) ? Input.GetAxisRaw("Horizontal") : Input.GetAxis("Horizontal");
		v = (Time.timeScale != 1.0f) ? Input.GetAxisRaw("Vertical") : Input.GetAxis("Vertical");
		Vector3 stickDirection = new Vector3(h, 0, -v);
		float angle = Vector3.Angle(transform.up, stickDirection);
		// The angle from up is unsigned, so left input makes it negative, and the next step wraps
		// it into 0..360.
		if (h < 0)
			angle *= -1;
		if (angle < 0) {
			angle += 360;
		}

		// Slot is the angle divided by the slot width, wrapped; with 10 slots, 100 degrees gives
		// slot 2.
		int selected_ability = (int)(angle / (360 / abilities.Count)) % abilities.Count;
		last = abilities [selected_ability] as GameObject;
		lastFilter = last.GetComponent<MeshFilter> ();
		lastIndex = selected_ability;

		if (h != 0 || v != 0) {
			// With 20 sprites, highlighting slot 3 shows sprite 13.
			lastFilter.mesh.uv = Represent(lastIndex+numberOfSprites/2);
			
			is_changing = true;
		}
	}

	/// <summary>
	/// Indices above numberOfSprites give null. LineToMesh's corners 1, 2 and 3 go to slots 2, 3
	/// and 1 here, to suit this mesh.
	/// </summary>
	Vector2[] Represent(int index) {
		if(index > numberOfSprites)
			return null;
		
		Vector2[] position = new Vector2[4];
		
		float uInterval = spriteSize.x/textureSize.x;
		float vInterval = spriteSize.y/textureSize.y;
		
		int i = index / spritePerRow;
		int j = index % spritePerRow;

		position[0] = new Vector2(j * uInterval, 1.0f - (i + 1)*vInterval);
		position[2] = new Vector2((j + 1) * uInterval, 1.0f - (i + 1)*vInterval);
		position[3] = new Vector2(j * uInterval, 1.0f - i*vInterval);
		position[1] = new Vector2((j + 1) * uInterval, 1.0f - i*vInterval);

		return position;
	}
}
