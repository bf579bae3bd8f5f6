 /*
  * Declares two read-only path strings, which StringTable implements for its Resources folder.
  */
 using UnityEngine;


public interface CustomInspectorHelper
{
	string relativePath{get;}
	string fullPath{get;}
}
