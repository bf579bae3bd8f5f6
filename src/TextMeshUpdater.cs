/*
 * Writes one string from the overridable GetMeshTextString to every TextMesh on the object; the
 * first OnEnable is skipped because it comes before Start has gathered the meshes, and subclasses
 * hook SetCurrentUpdater.
 */
using UnityEngine;

public class TextMeshUpdater : MonoBehaviour 
{
	protected bool m_started;
	protected TextMesh[] m_meshes;
	
	void Start() 
	{
		if (null != gameObject)
		{
			m_meshes = gameObject.GetComponents<TextMesh>();
		}
	}

	private void OnEnable() 
	{
		if (!m_started)
		{
			m_started = true;
            return;
		}
		
		Refresh();
        SetCurrentUpdater();
	}
	
	public void Refresh()
	{
		if (null == m_meshes || 0 == m_meshes.Length)
		{
			return ;
		}
		
		string text = GetMeshTextString();
		foreach (TextMesh mesh in m_meshes)
		{
			mesh.text = text;
		}
	}
	
    virtual protected string GetMeshTextString()
    {
        return string.Empty;
    }

    virtual protected void SetCurrentUpdater()
    {
    }
}
