/*
 * Result of a box expansion, with stone_num and box_limit read as integers from the body.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExpansionBoxReceived : WWWReceivedBaseModel
{
	private int stone_num;
	private int box_limit;


	public ExpansionBoxReceived()
	{

	}


	public int StoneNum{ get{ return stone_num;} }
	public int BoxLimit{ get{ return box_limit; } }


	protected override void ConvertToModel(IDictionary body)
	{
		stone_num = GetInteger( body , "stone_num");
		box_limit = GetInteger( body , "box_limit");
	}


	/// <summary>
	/// Debug text; for example, 5 and 100 give "Stone:5   BoxLimit:100".
	/// </summary>
	public override string ToString()
	{
		return string.Format( "Stone:{0}   BoxLimit:{1}" , stone_num , box_limit );
	}
}
