/*
 * Forwards add and remove clicks for one stat type to StatsMenu.AddStat.
 */
using UnityEngine;

public class StatButton : MonoBehaviour {

	public StatsMenu playerMenu;
	public StatType statStype;	

	public void Add () {
		playerMenu.AddStat(statStype, true);
	}

	public void Remove () {
		playerMenu.AddStat(statStype, false);
	}
	
}
