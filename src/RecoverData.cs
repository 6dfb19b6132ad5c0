/*
 * Plain data holder for a hero id and its hp and sp amounts.
 */
using UnityEngine;

public class RecoverData {

	public int heroId;
	public int addSp;
	public int addHp;

	public RecoverData(){

	}

}
