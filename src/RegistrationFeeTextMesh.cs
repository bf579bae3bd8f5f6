using UnityEngine;

public class RegistrationFeeTextMesh : TextMeshUpdater 
{
    public string _LeagueName;
    
    protected override string GetMeshTextString()
    {
        // 500 is used when the association is not yet available.
        int fee = 500;
        if (null != GameManager.theAssociation)
        {
            fee = GameManager.theAssociation.registrationFee;
        }
        return GameEventHandler.GetRegistrationFeeString(fee);
    }

}
