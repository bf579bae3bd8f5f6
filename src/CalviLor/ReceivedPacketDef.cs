/*
 * Declares field-type tags numbered explicitly from 0 to 20, and a ReceivedPacket contract whose
 * implementers fill themselves by reading from a BinaryReader.
 */
using System.IO;

namespace CalviLor
{
	public enum data_type : int
	{
		TYPE_NONE	= 0,
		TYPE_SINT8	= 1,
		TYPE_SINT16	= 2,
		TYPE_SINT32	= 3,
		TYPE_SINT64	= 4,
		TYPE_UINT8	= 5,
		TYPE_UINT16	= 6,
		TYPE_UINT32	= 7,
		TYPE_UINT64	= 8,
		TYPE_SINGLE	= 9,
		TYPE_DOUBLE	= 10,
		TYPE_STR8	= 11,
		TYPE_STR16	= 12,
		TYPE_WSTR8	= 13,
		TYPE_WSTR16	= 14,
		TYPE_STRUCT	= 15,
		TYPE_VECTOR2	= 16,
		TYPE_VECTOR3 = 17,
		TYPE_QUATERNION = 18,
		TYPE_SARRAY		= 19,
		TYPE_DARRAY		= 20,
	}

	public interface ReceivedPacket
	{
		void Read(BinaryReader b);
	}
}
