/*
 * Parses the picturebook string into a dictionary keyed by monster ID, recording how many times
 * each monster was obtained.
 */
using System.Collections.Generic;

public class GetPicturebookReceived : WWWReceivedBaseModel
{
	public GetPicturebookReceived() 
	{
	}

	public Dictionary<int, PicturebookData> Picturebook
	{
		get { return this.picturebookList; }
	}

	protected override void ConvertToModel(System.Collections.IDictionary body)
	{
		string picturebookRaw = WWWReceivedBaseModel.GetString( body, "picturebook" );
		
		// Entries are split by ';' and each should hold three ',' fields. For "5,2,x;7,1,y" the
		// result maps 5 to count 2 and 7 to count 1, and the third field is ignored.
		string[] resolveArray = picturebookRaw.Split( new char[]{';'} );
		for( int i = 0; i < resolveArray.Length; ++i )
		{
			string[] currentPicturebookDataRaw = resolveArray[ i ].Split( new char[]{','} );
			
			// Any other shape, such as the empty piece left by a trailing ';', is skipped.
			if( currentPicturebookDataRaw.Length != 3 )
			{
				continue;
			}
			int monsterId = int.Parse( currentPicturebookDataRaw[ 0 ] );
			int getCount = int.Parse( currentPicturebookDataRaw[ 1 ] );
			
			PicturebookData data = new PicturebookData( monsterId, getCount );
			
			// Add throws on a repeated monster ID, and int.Parse throws on non-numeric fields.
			picturebookList.Add( monsterId, data );
			
		}
		
	}

	public class PicturebookData
	{
		public PicturebookData( int monsterId, int getCount )
		{
			this.MonsterId = monsterId;
			this.GetCount = getCount;
		}

		public int MonsterId
		{
			get;
			private set;
		}
		
		public int GetCount
		{
			get;
			private set;
		}

	}

	private Dictionary<int, PicturebookData> picturebookList = new Dictionary<int, PicturebookData>();

}
