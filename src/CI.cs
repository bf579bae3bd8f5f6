/*
 * Runs an intro in two phases driven by Update: it first waits ralratiaSplashTime seconds (set to
 * 2.0 in Start) and then scales RalratiaSplash to zero, then counts up to fadeInTime, after which
 * it starts the found Animation and AudioSource once. Meanwhile OnGUI draws a full-screen white
 * overlay whose alpha follows fadeInCurve. Once the intro clip reaches its end, LoadGameScene is
 * scheduled after delayTime to start loading SceneNameToLoad in the background.
 */
using UnityEngine;

public class CI : MonoBehaviour
{
	
	public GameObject RalratiaSplash;
	
	public AnimationCurve fadeInCurve;
    public float fadeInTime = 1.0f;
	
	public float delayTime = 1.0f;
	
	public string SceneNameToLoad;
	
	protected AudioSource audioSrc;
	protected Animation anim;
	protected AnimationState animState;
	
    protected float currentTime;
    protected Color colorStart = Color.white;
    protected Color colorEnd = new Color(1.0f, 1.0f, 1.0f, 0.0f);
    protected Texture2D whiteTexture;
	
	protected AsyncOperation ao;
	
	protected bool started;
	protected bool loading;
	
	protected bool isRalratiaSplash;
	protected float ralratiaSplashTime;
	
	// Use this for initialization
	void Start ()
	{
		// Try retrieving anim and audio source
		audioSrc = (AudioSource) GetComponentInChildren(typeof(AudioSource));
		anim = (Animation) GetComponentInChildren(typeof(Animation));		
		
		// A 1x1 white texture, stretched over the screen in OnGUI and tinted by GUI.color, forms
		// the fade overlay.
		whiteTexture = new Texture2D(1,1);
		whiteTexture.SetPixel(0,0,Color.white);
		whiteTexture.Apply();
		
		isRalratiaSplash = false;
		ralratiaSplashTime = 2.0f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!isRalratiaSplash)
		{
			currentTime += Time.deltaTime;
			// currentTime is reset here so the fade phase below measures from the moment the
			// splash is hidden; with the default 2.0 the splash lasts just over two seconds of
			// frame time.
			if(currentTime > ralratiaSplashTime)
			{
				RalratiaSplash.transform.localScale = Vector3.zero;
	        	isRalratiaSplash = true;
				currentTime = 0.0f;
			}
		}
		else
		{
			// playing
	        if (currentTime < (fadeInTime))
	        {
	            currentTime += Time.deltaTime;
	            if(!started && currentTime >= fadeInTime)
	            {
	                if(null != anim && !anim.isPlaying)
	                {
	                    anim.Play();
	                    animState = anim[anim.clip.name];
	                }
	                if(null != audioSrc && !audioSrc.isPlaying)
	                {
	                    audioSrc.Play();
	                }
	
	                started = true;
	            }
	        }
			
			// load, once the intro animation has run to its end (a clip that stops there is no
			// longer playing)
			if(!loading && null != animState && (1.0f <= animState.normalizedTime || !anim.isPlaying))
			{
				loading = true;
				Invoke("LoadGameScene", delayTime);
			}
		}
	}
	
    void OnGUI()
    {
        if (currentTime > fadeInTime)
            return;

        Color defaultColor = GUI.color;

        // Example: fadeInTime 1 and currentTime 0.25 give u = 0.25; with a linear curve g = 0.25,
        // so the overlay is white at alpha 0.75. Once currentTime passes fadeInTime, nothing is
        // drawn.
        float u = Mathf.Clamp01(currentTime / fadeInTime);
        float g = fadeInCurve.Evaluate(u);

        GUI.color = Color.Lerp(colorStart, colorEnd, g);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), whiteTexture);

        GUI.color = defaultColor;

    }
	
	void LoadGameScene()
	{
		Application.backgroundLoadingPriority = ThreadPriority.High;
		
		// An empty scene name leaves nothing loading.
		if(SceneNameToLoad.Length > 0)
		{
			ao = Application.LoadLevelAsync(SceneNameToLoad);
		}
	}
	
}
