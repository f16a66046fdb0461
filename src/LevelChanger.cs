/*
 * At Awake, sorts the level's direct children by tag into one list per kind of feature. Each
 * switch then calls the activating or the deactivating method on every object of one kind. These
 * switches implement LevelInterface, and SwitcherStateMachine calls them when ability states are
 * entered and left. Only immediate children are scanned, and a child with any other tag is
 * ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelChanger : MonoBehaviour, LevelInterface {
	List<GameObject> bui;
	List<GameObject> acque;
	List<GameObject> burroni;
	List<GameObject> ostacoli;
	List<GameObject> animali;
	List<GameObject> tunnel;
	List<GameObject> aggrappa;
	List<GameObject> trappole;

	void Awake() {
		// All lists are created before the scan, so a switch whose tag has no children loops over
		// an empty list and does nothing.
		bui = new List<GameObject>();
		acque = new List<GameObject>();
		ostacoli = new List<GameObject>();
		burroni = new List<GameObject>();
		animali = new List<GameObject>();
		tunnel = new List<GameObject>();
		aggrappa = new List<GameObject>();
		trappole = new List<GameObject>();

		Transform t = transform;
		for (int i = 0; i < t.childCount; i++) {
			GameObject child = t.GetChild(i).gameObject;
			// Each child joins at most one list. Children tagged Handle are also found by
			// InputControl's tag search, so its E and P keys act on these same objects.
			switch (child.tag) {
			case "Burrone":
				burroni.Add(child);
				break;
			case "Tunnel":
				tunnel.Add (child);
				break;
			case "Handle":
				aggrappa.Add (child);
				break;
			case "Jelly":
				acque.Add (child);
				break;
			case "Obstacle" :
				ostacoli.Add (child);
				break;
			case "Enemy" :
				animali.Add (child);
				break;
			case "Light" :
				bui.Add (child);
				break;
			case "Trap" :
				trappole.Add (child);
				break;
			}
		}
	}
	
	/// <summary>
	/// With true, Expand is called on each chasm; with false, Retract. Every child tagged Burrone
	/// is expected to carry a BurroneExpander.
	/// </summary>
	public void RestringiBurrone(bool activating) {
		if (activating) {
			for (int i = 0; i < burroni.Count; i++) {
				burroni[i].GetComponent<BurroneExpander>().Expand ();
			}
		} else {
			for (int i = 0; i < burroni.Count; i++) {
				burroni[i].GetComponent<BurroneExpander>().Retract ();
			}
		}
	}
	
	/// <summary>
	/// With true, ponteOn is called on each Jelly child's MeccanicaAcqua, which fades in its bridge
	/// and enables the bridge's collider. With false, ponteOff is called.
	/// </summary>
	public void SolidificaAcque(bool activating) {
		if (activating) {
			for (int i = 0; i < acque.Count; i++) {
				acque[i].GetComponent<MeccanicaAcqua>().ponteOn();
			}
		} else {
			for (int i = 0; i < acque.Count; i++) {
				acque[i].GetComponent<MeccanicaAcqua>().ponteOff();
			}
		}
	}
	
	public void RabbonisciNemici(bool activating) {
		if (activating) {
			for (int i = 0; i < animali.Count; i++) {
				animali[i].GetComponent<FantasminoMind>().Rabbuonisciti();
			}
		} else {
			for (int i = 0; i < animali.Count; i++) {
				animali[i].GetComponent<FantasminoMind>().Incazzati();
			}	
		}
	}
	
	public void AllargaTunnels(bool activating) {
		if (activating) {
			for (int i = 0; i < tunnel.Count; i++) {
				tunnel[i].GetComponent<TunnelRiser>().Rise ();
			}
		} else {
			for (int i = 0; i < tunnel.Count; i++) {
				tunnel[i].GetComponent<TunnelRiser>().Descend ();
			}
		}
	}
	
	public void MostraGanci(bool activating) {
		if (activating) {
			for (int i = 0; i < aggrappa.Count; i++) {
				aggrappa[i].GetComponent<HandleExtractor>().Extract ();
			}
		} else {
			for (int i = 0; i < aggrappa.Count; i++) {
				aggrappa[i].GetComponent<HandleExtractor>().PullBack ();
			}
		}
	}
	
	/// <summary>
	/// Passes true as isManual, so MeccanicaBuio ignores the request while its weightActivators
	/// count is zero or more. Only a negative count, left by trigger exits, lets this ability
	/// change the lighting.
	/// </summary>
	public void AccendiLuci(bool activating) {
		if (activating) {
			for (int i = 0; i < bui.Count; i++) {
				bui[i].GetComponent<MeccanicaBuio>().LightOn(true);
			}
		} else {
			for (int i = 0; i < bui.Count; i++) {
				bui[i].GetComponent<MeccanicaBuio>().LightOff(true);
			}
		}
	}
	
	/// <summary>
	/// With true, Open is called on each obstacle, which lowers its posts. With false, Close is
	/// called, which raises them back.
	/// </summary>
	public void NascondiOstacoli(bool activating) {
		if (activating) {
			for (int i = 0; i < ostacoli.Count; i++) {
				ostacoli[i].GetComponent<MeccanicaOstacolo>().Open();
			}
		} else {
			for (int i = 0; i < ostacoli.Count; i++) {
				ostacoli[i].GetComponent<MeccanicaOstacolo>().Close();
			}
		}
	}
	
	/// <summary>
	/// Each Trap child must carry a DictateTime component. SlowTime is called on activation and
	/// StandardTime on deactivation.
	/// </summary>
	public void RallentaTrappole(bool activating) {
		if (activating) {
			for (int i = 0; i < trappole.Count; i++) {
				trappole [i].GetComponent<DictateTime> ().SlowTime ();
			}
		} else {
			for (int i = 0; i < trappole.Count; i++) {
				trappole [i].GetComponent<DictateTime> ().StandardTime ();
			}
		}
	}
}
