/*
 * Deck-save result that reads nothing from the response body.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MonsterSetDeckReceived : WWWReceivedBaseModel
{
	protected override void ConvertToModel(IDictionary body)
	{
	}
}
