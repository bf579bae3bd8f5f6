/*
 * Names the iTween tween kinds, from all to look, as one selectable type.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public enum iTweenFSMType{
	all,move,rotate,scale,shake,position,value,look
};
