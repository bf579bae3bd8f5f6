using UnityEngine;

/// <summary>
/// Country ui list item Inspector/Attributes helper
/// </summary>
public class CountryUIListItem : UIListItem, CustomInspectorHelper
{
    #region public variables
	/// <summary>
	/// Used to store country code.
	/// </summary>
    public string _countryCode; 
    #endregion
    // CustomInspectorHelper: the string table's files, as in StringTable.
    public string relativePath { get { return "Strings"; } }
    public string fullPath { get { return System.IO.Path.Combine(Application.dataPath, System.IO.Path.Combine("Resources", relativePath)).Replace('\\', '/'); } }
}
