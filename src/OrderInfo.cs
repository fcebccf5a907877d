/*
 * A serializable order record that the Dokan CheckOrder callback hands back to the game.
 */
using DokanSDK;
using UnityEngine;
using UnityEngine.Serialization;

[System.Serializable]
public class OrderInfo
{
	public string status;

	public int price;

	public int coin;

	public string productName;

	/// <summary>
	/// Keeps values saved under the older field name operator loading into this field.
	/// </summary>
	[FormerlySerializedAs("operator")]
	public string simOperator;
}
