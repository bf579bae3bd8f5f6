using System;
using System.Reflection;

namespace CalviLor
{
	/// <summary>
	/// One entry of a packet type's "finfo" table: the field and how it goes on the wire.
	/// </summary>
	public class field_info
	{
		public FieldInfo _field;
		public data_type _data_type;
		public data_type _array_data_type;
		public Type _ref_type;
	}
}
