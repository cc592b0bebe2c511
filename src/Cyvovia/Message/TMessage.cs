#region Using Directives

using System.IO;
#endregion // Using Directives

namespace Cyvovia.Message
{
	/// <summary>
	/// One message on the controller link, either way: four little-endian u16 (command, data
	/// length, param1, param2) and then the data bytes.
	/// </summary>
	public class TMessage
	{
		public readonly ushort u16Cmd;
		public readonly ushort u16Param1;
		public readonly ushort u16Param2;
		public readonly byte[] u8Data;

		public TMessage(ushort u16Cmd, ushort u16Param1, ushort u16Param2, byte[] u8Data)
		{
			this.u16Cmd = u16Cmd;
			this.u16Param1 = u16Param1;
			this.u16Param2 = u16Param2;
			this.u8Data = u8Data;
		}

		/// <summary>
		/// Writes the whole message to the link in one write.
		/// </summary>
		public void Write(Stream Link)
		{
			MemoryStream Buffer = new MemoryStream();
			BinaryWriter Writer = new BinaryWriter(Buffer);
			Writer.Write(u16Cmd);
			Writer.Write((ushort)u8Data.Length);
			Writer.Write(u16Param1);
			Writer.Write(u16Param2);
			Writer.Write(u8Data);
			Link.Write(Buffer.GetBuffer(), 0, (int)Buffer.Length);
		}

		/// <summary>
		/// Reads the next message. Throws EndOfStreamException when the link closes.
		/// </summary>
		public static TMessage Read(BinaryReader Reader)
		{
			ushort u16Cmd = Reader.ReadUInt16();
			ushort u16Length = Reader.ReadUInt16();
			ushort u16Param1 = Reader.ReadUInt16();
			ushort u16Param2 = Reader.ReadUInt16();
			byte[] u8Data = Reader.ReadBytes(u16Length);
			if(u8Data.Length != u16Length)
			{
				throw new EndOfStreamException();
			}
			return new TMessage(u16Cmd, u16Param1, u16Param2, u8Data);
		}
	}
}
