/*
 * Holds one row of the skin piece table: skin id, piece id and piece count.
 */
using UnityEngine;

public class SkinHeroPieceDicItem
{
	public int skinId;  // ID
	public int pieceId;
	public int pieceNum;
}
