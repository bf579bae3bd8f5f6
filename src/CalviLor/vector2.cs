namespace CalviLor
{
	/// <summary>
	/// Wire value of data_type.TYPE_VECTOR2.
	/// </summary>
	public struct vector2
	{
		public float _x, _y;
	}
}
