using UnityEngine;

/// <summary>
/// In-game rage gauge: the fill value goes to the progress bar, and rage mode toggles the effect
/// and its text.
/// </summary>
public class UIRageGauge : MonoBehaviour {
	public PackedSprite animOnRage;//RAGE 모드에서의 효과 연출하고 싶을 때 사용.
	public SpriteText textOnRage;
	public UIProgressBar gaugeBar;
	protected PackedSprite thisSprite;/*자신의 컴포넌트*/

	// Use this for initialization
	void Start () {
	
	}

	public float Value{
		set{
			gaugeBar.Value = value;
		}
		get{
			return gaugeBar.Value;
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

	public PackedSprite RageBar{
		get{
			if (thisSprite == null){
				// Looked up on first use and then cached.
				thisSprite = gameObject.GetComponent<PackedSprite>();
			}
			return thisSprite;
		}
	}

	public void Show(bool show){
		// Hides the whole gauge, children included, rather than only the sprite.
		gameObject.SetActiveRecursively(show);
	}

	public void Rage(bool rage){
		if (rage){
			animOnRage.PlayAnim(0);
			textOnRage.gameObject.SetActiveRecursively(true);
		}else{
			animOnRage.StopAnim();
			textOnRage.gameObject.SetActiveRecursively(false);
		}
	}
}
