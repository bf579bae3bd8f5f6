// Stand-in for the Maldives.Security value types ev_int and ev_float (protected numbers): here they hold
// the plain value and convert to and from int/float as the game uses them.
namespace Maldives.Security
{
	public struct ev_int
	{
		readonly int _value;

		public ev_int(int value) { _value = value; }

		public static implicit operator ev_int(int value) { return new ev_int(value); }
		public static implicit operator int(ev_int v) { return v._value; }
		public static ev_int operator ++(ev_int v) { return new ev_int(v._value + 1); }
		public static ev_int operator --(ev_int v) { return new ev_int(v._value - 1); }

		public override string ToString() { return _value.ToString(); }
	}

	public struct ev_float
	{
		readonly float _value;

		public ev_float(float value) { _value = value; }

		public static implicit operator ev_float(float value) { return new ev_float(value); }
		public static implicit operator float(ev_float v) { return v._value; }

		public override string ToString() { return _value.ToString(); }
	}
}
