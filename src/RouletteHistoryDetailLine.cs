/*
 * Holds the text fields of one bet row, which RouletteHistoryDetail fills and shows or hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class RouletteHistoryDetailLine : MonoBehaviour
{
	public Text txtSessionID;
	public Text txtDateTime;
	public Text txtGate;
	public Text txtResult;
	public Text txtBet;
	public Text txtGetPrize;

	void Start()
	{
	}

	void Update()
	{
	}
}
