/*
 * Holds the registration panel, its name field and the custom face widget.
 */
using UnityEngine;

using System;

[Serializable]
public class RegisterUI
{
    public UIPanel _Panel;
    
    public UITextField _Name;

	public UICustomFace _CustomFace;

	// Properties

    public UIPanel panel { get { return _Panel; } }
    public UICustomFace customFace {get { return _CustomFace; } }
}
