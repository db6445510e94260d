/*
 * Encodes framing for outgoing commands. The high bits of a command id carry flags, which the
 * ushort extension methods test or strip. HeaderProcessor allocates one buffer holding the header,
 * written little-endian, plus room for the payload, and returns the header length so the caller
 * can copy the payload after it. A payload longer than 65535 bytes forces the long flag, widening
 * the length field from 2 to 4 bytes.
 */
namespace ServerLib
{
	static class CommandFlagsChecker
	{
		internal const ushort CMD_CONST_LONG_COMMAND = 0x8000; // задумано зря, не AS'ная логика.
		internal const ushort CMD_CONST_DONT_HAVE_DEBUG_IDX = 0x4000;
		
		const ushort CMD_CONST_CHECK_NO_CMD3 = 0x2000;
		const ushort CMD_CONST_CHECK_NO_CMD4 = 0x1000;
		/// <summary>
		/// Keeps the low 12 bits, so all four flag bits are stripped, e.g. 0xC123 becomes 0x0123.
		/// </summary>
		const ushort CMD_NO_FLAGS_MASK = 0x1000 - 1;
		
		internal static bool IsLongCommand(this ushort command){ return (command & CMD_CONST_LONG_COMMAND) != 0; }
		/// <summary>
		/// Inverted test: a debug index is present when bit 0x4000 is clear.
		/// </summary>
		internal static bool HasDebugIdx(this ushort command){ return (command & CMD_CONST_DONT_HAVE_DEBUG_IDX) == 0; }
		internal static ushort NoFlagsCommand(this ushort command){ return (ushort)(command & CMD_NO_FLAGS_MASK); }
		
		/// <summary>
		/// Counts only the fields after the 2-byte command id, e.g. 0x0005 gives 2+4 = 6 and 0xC005
		/// gives 4+0 = 4.
		/// </summary>
		internal static int AdditionalHeaderLength(this ushort command)
		{
			return 
				(command.IsLongCommand() ? 4 : 2 ) 
				+ (command.HasDebugIdx() ? 4 : 0)
				;
		}
	}		
		
	public static class HeaderProcessor
	{
		private const int HEADER_SIZE = 0x2;
		private const int SIZE_OF_LONG_COMMAND_LENGHT = 4;
		private const int SIZE_OF_SHORT_COMMAND_LENGHT = 2;
		private const int SIZE_OF_DEBUG_IDX = 4;

		/// <summary>
		/// Shared by every caller and incremented once per header that carries a debug index. In
		/// the default unchecked context it wraps to 0 after uint.MaxValue.
		/// </summary>
		private static uint debug_command_idx = 0;

		// header: command (with flags), debug idx (unless the command has CMD_CONST_DONT_HAVE_DEBUG_IDX), length (uint for long commands, ushort otherwise)
		public static int generateHeader(out byte[] tosend, ushort command, uint length)
		{
			// Example: a length of 70000 exceeds 65535, so the long flag is set and the length
			// field becomes 4 bytes.
			if (length > ushort.MaxValue)
			{
				command |= CommandFlagsChecker.CMD_CONST_LONG_COMMAND;
			}

			bool is_long = command.IsLongCommand();
			bool has_debug_idx = command.HasDebugIdx();

			int header_length = HEADER_SIZE
				+ (is_long ? SIZE_OF_LONG_COMMAND_LENGHT : SIZE_OF_SHORT_COMMAND_LENGHT)
				+ (has_debug_idx ? SIZE_OF_DEBUG_IDX : 0);

			// Allocates room for the payload too, which the caller copies in at the returned
			// offset.
			tosend = new byte[header_length + length];

			int pos = 0;
			pos = writeLittleEndian(tosend, pos, command, HEADER_SIZE);
			if (has_debug_idx)
			{
				pos = writeLittleEndian(tosend, pos, debug_command_idx++, SIZE_OF_DEBUG_IDX);
			}
			// Example: command 0x0005, debug index 7 and length 3 give 05 00 07 00 00 00 03 00,
			// and 8 is returned.
			pos = writeLittleEndian(tosend, pos, length, is_long ? SIZE_OF_LONG_COMMAND_LENGHT : SIZE_OF_SHORT_COMMAND_LENGHT);

			return header_length;
		}

		private static int writeLittleEndian(byte[] buf, int pos, uint value, int size)
		{
			for (int i = 0; i < size; i++)
			{
				// Shifting by 8*i selects byte i, so the least significant byte is written first.
				buf[pos + i] = (byte)(value >> (8 * i));
			}
			return pos + size;
		}
	}	
}
