namespace CalviLor
{
	/// <summary>
	/// Wire value of data_type.TYPE_QUATERNION.
	/// </summary>
	public struct quaternion
	{
		public float _x, _y, _z, _w;
	}
}
