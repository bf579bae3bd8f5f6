/*
 * Shows a 0..1 value by playing one of the sprite's animations, with higher values picking later
 * animations.
 */
using System.Linq;
using UnityEngine;

[AddComponentMenu("Custom GUI/Spinning Bar")]
public class UISpinningBar : PackedSprite
{
	protected float m_value;



	
	public float Value
	{
		get { return m_value; } 
		set 
		{
			m_value = Mathf.Clamp01(value);
			UpdateSpinning();
		}
	}

	protected override void Start()
	{
		base.Start();

		m_value = 1f;
		defaultAnim = Mathf.Max(animations.Length - 1, 0);
	}


	protected void UpdateSpinning()
	{
		if(animations.Length < 1)
			return;

		float anim_max_index = animations.Length - 1;
		// With 5 animations and Value 0.6, index is 4 × 0.6 = 2.4, and the cast truncates it to
		// animation 2.
		float index = anim_max_index * m_value;

		PlayAnim((int)index);
	}

}
