/*
 * Text page step. Init moves to the tutorial's next description and shows only that panel. With no
 * queue and no deadline, the step stays until something else advances it.
 */
using UnityEngine;

public class TutorialText : TutorialStateBase
{
    public TutorialText(TutorialAttribute _attr) : base(_attr)
    {
        
    }

    public override bool Init(  )
    {

        if (initialized)
            return initialized;

        Tutorial.Instance.NextDesc();
        Tutorial.Instance.ShowMainUI(false);
        Tutorial.Instance.ShowControllers(false);
        Tutorial.Instance.ShowDesc(true);
        _init = true;
        return true;   
    }

}
