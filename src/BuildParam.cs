/*
 * Holds one static build setting, paid, fixed at 1.
 */
using UnityEngine;

class BuildParam
{
	public static readonly int paid = 1;
}
