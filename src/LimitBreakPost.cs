using UnityEngine;

//限界突破
public class LimitBreakPost : WWWPostBaseModel, IWWWOperator
{
	public ResponseHandler OnReceivedResponseEvent;
	public override string ApiName { get { return "monster/over_limit.php"; } }
	public string RequestURL { get { return ApiName; } }

	public void SetBaseMonsterID( int _baseMonsterID )
	{
		AddParam( "main_primary_id", _baseMonsterID );
	}

	/// <summary>
	/// Each call adds all five material keys, so callers must supply a value for every slot.
	/// </summary>
	public void SetMaterialMonsterID( int _mat1, int _mat2, int _mat3, int _mat4, int _mat5 )
	{
		AddParam( "material_primary_id_01", _mat1 );
		AddParam( "material_primary_id_02", _mat2 );
		AddParam( "material_primary_id_03", _mat3 );
		AddParam( "material_primary_id_04", _mat4 );
		AddParam( "material_primary_id_05", _mat5 );
	}

	public void Response( HttpTransaction transaction, WWW www )
	{
		LimitBreakReceived received = new LimitBreakReceived();
		if( transaction.State == HttpTransaction.eState.SUCCESS )
		{
			received.ConvertToModel( www.text, true );
		}
		if (OnReceivedResponseEvent != null)
		{
			OnReceivedResponseEvent(transaction, received);
		}
		www.Dispose();

	
	}

	public void Progress( float p )
	{
	}


}
