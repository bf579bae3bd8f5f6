/*
 * Shows the saved money with comma grouping (zero as "0") and registers itself as
 * GUIEventHandler's current money text.
 */
using UnityEngine;

public class GameMoneyTextMesh : TextMeshUpdater {
	protected override string GetMeshTextString(){
        return SaveData.GetMoney(false).ToString("#,#;-#,#;0");
    }

    protected override void SetCurrentUpdater()
    {
        if( null != GUIEventHandler.instance )
            GUIEventHandler.instance.curGameMoneyText = this;
    }
 	
}
