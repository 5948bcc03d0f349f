/*
 * Saves a four-monster deck through monster/set_deck.php. SetTeamMonsterPrimaryIds adds the deck
 * ID and the four monster IDs. Response passes a data-less MonsterSetDeckReceived to the handler
 * if one is set.
 */
using System;
using UnityEngine;


public class MonsterSetDeckPost : WWWPostBaseModel, IWWWOperator
{
	public override string ApiName { get { return "monster/set_deck.php"; } }
	public string RequestURL { get { return ApiName; } }

	public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;

	/// <summary>
	/// Sets the team monster primary ids.
	/// </summary>
	/// <param name="id1">Identifier 1.</param>
	/// <param name="id2">Identifier 2.</param>
	/// <param name="id3">Identifier 3.</param>
	/// <param name="id4">Identifier 4.</param>
	public void SetTeamMonsterPrimaryIds(int deckId, int id1, int id2, int id3, int id4)
	{
		// id1 to id4 map to monster_id1 to monster_id4 in order, so the order of the caller's
		// arguments sets the slot positions in deck deckId.
		AddParam("deck_id", deckId);
		AddParam("monster_id1", id1);
		AddParam("monster_id2", id2);
		AddParam("monster_id3", id3);
		AddParam("monster_id4", id4);
	}

	/// <summary>
	/// The model carries no data, so the handler learns only the transaction state.
	/// </summary>
	public void Response(HttpTransaction transaction, WWW www)
	{
		MonsterSetDeckReceived res = new MonsterSetDeckReceived();
		if (transaction.State == HttpTransaction.STATE.Succeeded)
		{
			res.ConvertToModel(www.text);
		}

		if (OnReceivedResponseEvent != null)
		{
			OnReceivedResponseEvent(transaction, res);
		}

		www.Dispose();
	}

	public void Progress(float p) { }
}
