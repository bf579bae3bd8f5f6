/*
 * When its sequence begins, brings in the UI panel named by panelName; it does nothing if there is
 * no UIPanelManager.
 */
using UnityEngine;

[AddComponentMenu("Sequence/Units/Bring Panel")]
public class SeqUnitBringPanel : SeqUnit
{
	public		string		panelName;
	public SeqUnitBringPanel() : base(){}
	
	public override void BeginSeq()
    {
        if (null == UIPanelManager.instance)
            return;
        UIPanelManager.instance.BringIn(panelName);
	}
}
