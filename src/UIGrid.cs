/*
 * Lays out the direct children in a row or a column, spaced _gridInterval apart from the origin.
 * It runs on enable and whenever Reposition is set, and in edit mode too, so ticking Reposition in
 * the inspector re-lays the children at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class UIGrid : MonoBehaviour
{
	public bool Reposition = false;
	
	public enum GRID_DIRECTION{
		HORIZONTAL = 0,
		VERTICAL,
	}
	
	public GRID_DIRECTION _direction;
	public float _gridInterval;
	private List<Transform> _child = new List<Transform>();
	
	void OnEnable () { DoReposition(); }
	
	void Update(){
		if(Reposition)DoReposition();
	}
	
	public void DoReposition(){
		float curPos = 0;
		
		try{
			_child.Clear();
			
			// GetComponentInChildren<Transform>() returns this object's own transform, and
			// iterating a Transform yields only its direct children, so grandchildren are not
			// placed.
			foreach(Transform trans in GetComponentInChildren<Transform>())
			{
				if(this.transform != trans)
				{
					_child.Add(trans);
				}
			}
			
			switch(_direction){
			case GRID_DIRECTION.HORIZONTAL:
				// Example: an interval of 50 with three children gives x positions 0, 50 and 100.
				foreach(Transform trans in _child)
				{
					trans.transform.localPosition = new Vector3(curPos, 0,0);
					curPos+=_gridInterval;
				}
				break;
			case GRID_DIRECTION.VERTICAL:
				foreach(Transform trans in _child)
				{
					trans.transform.localPosition = new Vector3(0, curPos,0);
					curPos+=_gridInterval;
				}
				break;
			}
		} catch(Exception){}
		
		// Cleared even when the layout threw, so Update does not retry every frame.
		Reposition = false;
	}
}
