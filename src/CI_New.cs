/*
 * Waits until _showTime seconds of accumulated frame time have passed, then starts loading
 * _sceneNameToLoad asynchronously at high background priority; the loading flag makes this happen
 * once.
 */
using UnityEngine;

public class CI_New : MonoBehaviour
{
	public float _showTime;
	
	protected float processTime;
	
	public string _sceneNameToLoad;
	protected AsyncOperation ao;
	
	protected bool loading;

	// Use this for initialization
	void Start ()
	{
		loading = false;
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		processTime += Time.deltaTime;
		
		if(!loading && _showTime < processTime )
		{
			Application.backgroundLoadingPriority = ThreadPriority.High;
			ao = Application.LoadLevelAsync(_sceneNameToLoad);

			loading = true;
		}
	}
}
