/*
 * Shows the saved best money for one league, with thousands separators; for example 12345 shows as
 * "12,345" and 0 as "0".
 */
using UnityEngine;

public class BestMoneyTextMesh : TextMeshUpdater
{
	public		string		_LeagueName;

	protected override string GetMeshTextString()
	{
        return SaveData.GetLeagueBestMoney(_LeagueName).ToString("#,#;-#,#;0");		
	}
}
