/*
 * Holds a table of localized strings set in the inspector and serves them through static methods,
 * picking one column by a shared language index. Initialize copies the table into static fields,
 * indexes it by ID, drops entries with an empty ID and disables the component. GetString needs
 * Initialize to have run, because the map is null until then.
 */
using UnityEngine;

public class GameString : EL_Singleton<GameString>
{
	[System.Serializable]
	public class String : EL_IDMapValue<string>
	{
		public string ID;
		public string[] Strings;
		
		public string GetID()
		{
			return ID;
		}
	}
	
	public float[]	characterSpacings;
	public float[]	lineSpacings;
	
	public String[]	Strings;
	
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
		if ( ! sStringMap.ContainsKey( iID ) )
		{
			return null;
		}
		
		
		String tValue = sStringMap[iID];
		
		// Returns null when this entry has fewer strings than the current index.
		if ( sIndex >= tValue.Strings.Length )
		{
			return null;
		}
		
		return tValue.Strings[sIndex];
	}
	
	protected override void Initialize()
	{
		sStrings = Strings;
		
		sStringMap = new EL_IDMap<string, String>( sStrings, "" );
		
		sIndex = Property.LanguageIndex;
		
		enabled = false;
	}
	
	/// <summary>
	/// Calls Initialize only. None of the base class's duplicate check, DontDestroyOnLoad or
	/// instance assignment happens here.
	/// </summary>
	public void Awake()
	{
		Initialize();
	}
	
	
	private static String[] sStrings = null;
	private static EL_IDMap<string, String> sStringMap;
	
	private static int sIndex;
}
