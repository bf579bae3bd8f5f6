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
}
