/*
 * Works like GameString, except that each entry has four language slots. GetString returns an
 * empty string unless a singleton instance exists and the loaded scene is named danmaku. Unknown
 * IDs, or an index past an entry's slots, give null.
 */
using UnityEngine;


public class GameStrings : EL_Singleton<GameStrings>
{
	[System.Serializable]
	public class LocalStrings : EL_IDMapValue<string>, System.IComparable<LocalStrings>
	{
		public LocalStrings()
		{
			ID = "";
			
			// Field initializers run before the constructor body, so Strings already holds four
			// nulls, which this loop replaces with empty strings.
			for ( int iii = 0; iii < Strings.Length; ++iii )
			{
				Strings[iii] = "";
			}
		}
		
		public string GetID()
		{
			return ID;
		}
		
		public int CompareTo( LocalStrings other )
		{
			return ID.CompareTo( other.ID );
		}
		
		public string ID;
		public string[] Strings = new string[4];
	}
	
	public float[] characterSpacings;
	public float[] lineSpacings;
	
	public LocalStrings[] Strings;
	
	
	public static void SetIndex( int iIndex )
	{
		sIndex = iIndex;
	}
	
	public static int GetIndex()
	{
		return sIndex;
	}
	
	
	public static string GetString( string iID )
	{
		if ( GameStrings.GetInstance() == null ) {
			return string.Empty;
		}
		
		if ( Application.loadedLevelName != "danmaku" ) {
			return string.Empty;
		}
		
		if ( ! sStringMap.ContainsKey( iID ) )
		{
			return null;
		}
		
		
		LocalStrings tValue = sStringMap[iID];
		
		if ( sIndex >= tValue.Strings.Length )
		{
			return null;
		}
		
		return tValue.Strings[sIndex];
	}
	
	protected override void Initialize()
	{
		sStrings = Strings;
		
		// The empty string is passed as the invalid ID, so entries still holding the default empty
		// ID are skipped.
		sStringMap = new EL_IDMap<string, LocalStrings>( sStrings, "" );
		
		
		sIndex = Property.LanguageIndex;
		
		enabled = false;
	}
	
	private static LocalStrings[] sStrings = null;
	private static EL_IDMap<string, LocalStrings> sStringMap;
	
	private static int sIndex;
}
