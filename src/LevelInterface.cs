/// <summary>
/// Eight on/off level switches; each takes true to activate its feature and false to revert it.
/// </summary>
public interface LevelInterface {
	void RestringiBurrone(bool activating);
	void SolidificaAcque(bool activating);
	void RabbonisciNemici(bool activating);
	void AllargaTunnels(bool activating);
	void MostraGanci(bool activating);
	void AccendiLuci(bool activating);
	void NascondiOstacoli(bool activating);
	void RallentaTrappole(bool activating);
}
