/*
 * Binds the abilities in MindStates to level features. Config fills each ability's enter and exit
 * slots with handlers that switch the matching LevelChanger feature on and off. Since the exit of
 * the old state runs before the enter of the new one, picking another ability first reverts the
 * previous one. IDLE has no handlers, so entering it only reverts.
 */
using UnityEngine;

/// <summary>
/// Switcher casts slot indices to these values, so slot 0 is BUIO. numStates must remain last,
/// because it sizes the callback arrays.
/// </summary>
public enum MindStates {
	BUIO = 0,
	ACQUA,
	BURRONE,
	OSTACOLO,
	ANIMALE,
	TUNNEL,
	AGGRAPPA,
	TRAPPOLA,
	IDLE,
	numStates
};

public class SwitcherStateMachine : MindStateMachine {
	private LevelChanger changer;

	internal override void Config() {
		enterArray [(int)MindStates.BUIO] = this.onEnterBuio;
		enterArray [(int)MindStates.ACQUA] = this.onEnterAcqua;
		enterArray [(int)MindStates.BURRONE] = this.onEnterBurrone;
		enterArray [(int)MindStates.OSTACOLO] = this.onEnterOstacolo;
		enterArray [(int)MindStates.ANIMALE] = this.onEnterAnimale;
		enterArray [(int)MindStates.TUNNEL] = this.onEnterTunnel;
		enterArray [(int)MindStates.AGGRAPPA] = this.onEnterAggrappa;
		enterArray [(int)MindStates.TRAPPOLA] = this.onEnterTrappola;
		exitArray [(int)MindStates.BUIO] = this.onExitBuio;
		exitArray [(int)MindStates.ACQUA] = this.onExitAcqua;
		exitArray [(int)MindStates.BURRONE] = this.onExitBurrone;
		exitArray [(int)MindStates.OSTACOLO] = this.onExitOstacolo;
		exitArray [(int)MindStates.ANIMALE] = this.onExitAnimale;
		exitArray [(int)MindStates.TUNNEL] = this.onExitTunnel;
		exitArray [(int)MindStates.AGGRAPPA] = this.onExitAggrappa;
		exitArray [(int)MindStates.TRAPPOLA] = this.onExitTrappola;
		// The object tagged Level is looked up once, during Initialize, so it must already exist
		// at that point.
		this.changer = GameObject.FindGameObjectWithTag("Level").GetComponent<LevelChanger>();
	}
	
	/// <summary>
	/// The darkness ability lights the area, subject to MeccanicaBuio's weightActivators check.
	/// </summary>
	void onEnterBuio() {
		this.changer.AccendiLuci (true);
	}
	
	void onExitBuio() {
		this.changer.AccendiLuci (false);
	}
	
	void onEnterAcqua() {
		this.changer.SolidificaAcque (true);
	}
	
	void onExitAcqua() {
		this.changer.SolidificaAcque (false);
	}
	
	void onEnterBurrone() {
		this.changer.RestringiBurrone (true);
	}
	
	void onExitBurrone() {
		this.changer.RestringiBurrone (false);
	}
	
	void onEnterOstacolo() {
		this.changer.NascondiOstacoli (true);
	}
	
	void onExitOstacolo() {
		this.changer.NascondiOstacoli (false);
	}
	
	void onEnterAnimale() {
		this.changer.RabbonisciNemici (true);
	}
	
	void onExitAnimale() {
		this.changer.RabbonisciNemici (false);
	}
	
	void onEnterTunnel() {
		this.changer.AllargaTunnels (true);
	}
	
	void onExitTunnel() {
		this.changer.AllargaTunnels (false);
	}
	
	void onEnterAggrappa() {
		this.changer.MostraGanci (true);
	}
	
	void onExitAggrappa() {
		this.changer.MostraGanci (false);
	}
	
	void onEnterTrappola() {
		this.changer.RallentaTrappole (true);
	}
	
	void onExitTrappola() {
		this.changer.RallentaTrappole (false);
	}
}
