namespace CalviLor
{
	/// <summary>
	/// Wire value of data_type.TYPE_VECTOR3.
	/// </summary>
	public struct vector3
	{
		public float _x, _y, _z;
	}
}
