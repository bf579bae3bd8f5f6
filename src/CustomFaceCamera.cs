/*
 * Renders a child camera once into a temporary 256x256 texture, saves that frame to a cache file,
 * and hands the file to the enemy's dress-up. Save enables the camera and renders. OnPostRender
 * reads and writes the pixels and sets _saved. The next Update then disables the camera, releases
 * the texture and deactivates the object.
 */
using UnityEngine;

public class CustomFaceCamera : MonoBehaviour
{
    public int size = 256;
	
    protected string _filename;
    protected Camera _camera;
    protected bool _saved;
    
    public void Save( string filename )
    {
        gameObject.SetActiveRecursively(true);
        _filename = filename;
        if( (bool)_camera )
        {
            _camera.enabled = true;
            _camera.targetTexture = RenderTexture.GetTemporary( 256, 256, 32 );
            _saved = false;
	        _camera.Render();
        }
        else
        {
            Debug.Log( "No Camera, Fuck!" );
        }
    }
	
	void Awake()
	{
        if( null == gameObject ) return;
		
        _camera = (Camera)gameObject.GetComponentInChildren( typeof( Camera ) );
        if( null == _camera ) return;
        
        _camera.enabled = false;
	}
	
	/// <summary>
	/// Acts only after a save. Deactivating the object stops further Updates until Save reactivates
	/// it.
	/// </summary>
	void Update()
	{
        if( false == _saved )
        {
            return;
        }
        
        _camera.enabled = false;
        RenderTexture.ReleaseTemporary( _camera.targetTexture );
        gameObject.SetActiveRecursively(false);
	}

	void OnPostRender()
	{
        // Prevents a second write when the camera renders again before Update tears it down.
        if( _saved )
        {
            return;
        }
        
        if( null == _camera )
        {
            Debug.Log( "CustomFaceCamera : We don't have the camera" );
            return;
        }
        
        RenderTexture renderTexture = _camera.targetTexture;
        if( null == renderTexture )
        {
            Debug.Log( "CustomFaceCamera : No Target Texture" );
            return;
        }
        
		Texture2D image = new Texture2D( renderTexture.width, renderTexture.height, TextureFormat.RGB24, false );
		// ReadPixels copies from the active render target, which at this point holds the camera's
		// output.
		image.ReadPixels( new Rect( 0.0f, 0.0f, renderTexture.width, renderTexture.height), 0, 0 );
        image.Apply();
		
        TextureUtil.Save( image, TextureUtil.tempCacheFilePath );
        Object.Destroy( image );
        
        _saved = true;
        
        OnSaveSuccess();
	}
    
    void OnSaveSuccess()
    {
        Athlete athlete = GameManager.instance.enemy;
        
        // Unloads any texture cached for this path before the dress-up reads that same path.
        ResourceManager.UnloadTexture(TextureUtil.tempCacheFilePath);
    	ShopData.instance.DressUp( athlete, ShopData.instance.currentWearings, TextureUtil.tempCacheFilePath );
        
        GUIEventHandler.instance.BringInBoxerNamePanel();
    }
}
