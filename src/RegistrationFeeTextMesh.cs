using UnityEngine;

public class RegistrationFeeTextMesh : TextMeshUpdater 
{
    public string _LeagueName;
    
    protected override string GetMeshTextString()
    {
        // 500 is used when Constants is not yet available.
        int fee = 500;
        if (null != Constants.instance)
        {
            fee = Constants.instance.registrationFee;
        }
        return GameEventHandler.GetRegistrationFeeString(fee);
    }

}
