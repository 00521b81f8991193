/*
 * Holds the rank, nickname and prize texts of one ranking row.
 */
using UnityEngine;
using UnityEngine.UI;

public class RouletteRankLine : MonoBehaviour
{
	public Text txtTop;
	public Text txtNickName;
	public Text txtPrize;
}
