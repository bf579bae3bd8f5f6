/*
 * Renders SpriteText but cuts the displayed text at its first line break and appends "..". When
 * the object is selected, it also draws a gizmo box as wide as maxWidth and one character tall.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[ExecuteInEditMode]
[System.Serializable]
public class LimitedSpriteText : SpriteText
{
    public static readonly string strReplace = "..";

    protected override void ProcessString(string str)
    {
        base.ProcessString(str);

        if (string.IsNullOrEmpty(displayString))
            return;
            
        // A result of -1 (no line break) or 0 (break at the start) leaves the text unchanged;
        // "Hello\nWorld" gives 5 and becomes "Hello..".
        int pos = displayString.IndexOf ('\n', 0);
        if(pos < 1)
            return;
            
        string strLimited = displayString.Remove(pos);
        strLimited += LimitedSpriteText.strReplace;
        
        if (string.IsNullOrEmpty(strLimited))
            return;
            
        displayString = strLimited;
    }
    
    void OnDrawGizmosSelected()
    {
        // The box needs both a width limit and a font to draw anything.
        if (maxWidth == 0 || spriteFont == null)
            return;
    
        // Calculate corners.
        float left = topLeft.x;
        // The box spans characterSize downward from this center and runs from topLeft.x to
        // topLeft.x plus maxWidth.
        float center = (topLeft.y + bottomRight.y + characterSize) * 0.5f;
        float size = characterSize;
        // Offsets are scaled by lossyScale and rotated by TransformDirection, so the box follows
        // the object's world transform.
        Vector3 vecC = transform.TransformDirection(Vector3.up * center * transform.lossyScale.y);
        Vector3 vecS = transform.TransformDirection(Vector3.up * (center - size) * transform.lossyScale.y);
        Vector3 cornerTopLeft = transform.position + transform.TransformDirection(Vector3.right * left * transform.lossyScale.x) + vecC;
        Vector3 cornerBottomLeft = transform.position + transform.TransformDirection(Vector3.right * left * transform.lossyScale.x) + vecS;
        Vector3 cornerBottomRight = transform.position + transform.TransformDirection(Vector3.right * (left + maxWidth) * transform.lossyScale.x) + vecS;
        Vector3 cornerTopRight = transform.position + transform.TransformDirection(Vector3.right * (left + maxWidth) * transform.lossyScale.x) + vecC;

        Gizmos.color = (new Color(1.0f, 0.0f, 0.5f, 1.0f));
        
        // Shape.
        Gizmos.DrawLine(cornerTopLeft, cornerBottomLeft);
        Gizmos.DrawLine(cornerBottomRight, cornerTopRight);
        Gizmos.DrawLine(cornerBottomLeft, cornerBottomRight);
        Gizmos.DrawLine(cornerTopRight, cornerTopLeft);
    }    
}
