/*
 * Decodes archive data: SingleTFGArcRecord turns 16-bit registers into flow, temperature, pressure
 * and status values, and ArcSPi_SectionHeader parses an 8-byte section header. Both read fixed
 * offsets from the start given.
 */
using CALRATOR.ModBusAPI;

namespace CALRATOR.ModBus.SPISC
{
	public class SingleTFGArcRecord
	{
		public readonly float Flow;
		public readonly float Pressure;
		public readonly float Tempetature;
		public readonly float FlowRestored;
		public readonly ushort NSCode;
		public readonly ushort NSTime;
		public readonly ushort Hour;

		public SingleTFGArcRecord(ushort[] regsBuf, int offset, int hour)
		{
			Convert8BytesBlock tmp2 = new Convert8BytesBlock();
			// Each float takes two registers with the higher-offset one in Word0, so offsets 1,0
			// give Flow and 3,2 give Tempetature.
			tmp2.Word0 = regsBuf[offset + 1];    // Старший слип
			tmp2.Word1 = regsBuf[offset + 0];
			tmp2.Word2 = regsBuf[offset + 3];
			tmp2.Word3 = regsBuf[offset + 2];
			Flow = tmp2.Float0;
			Tempetature = tmp2.Float1;
			tmp2.Word0 = regsBuf[offset + 5];
			tmp2.Word1 = regsBuf[offset + 4];
			Pressure = tmp2.Float0;
			// A negative hour selects the layout with FlowRestored in registers 6-7 and NSTime in
			// 8, leaving Hour and NSCode 0; otherwise register 6 packs both, e.g. 0x0312 gives
			// NSCode 3, NSTime 18.
			if (hour < 0)
			{
				tmp2.Word0 = regsBuf[offset + 7];
				tmp2.Word1 = regsBuf[offset + 6];
				FlowRestored = tmp2.Float0;
				NSTime = regsBuf[offset + 8];
			}
			else
			{
				Hour = (ushort)hour;
				NSCode = (ushort)(regsBuf[offset + 6] >> 8);
				NSTime = (ushort)(regsBuf[offset + 6] & 0xFFu);
			}
		}
	}

	// 0x3F00 – область чтения архивных событий
	internal struct ArcSPi_SectionHeader
	{
		public SectionTypes SectionType;
		public byte SectionTypeLSB;
		public ushort NumberOfRecords;
		public byte SingleRecordSize;
		public ushort BeginRecordNumber;
		public ushort WritePointer;

		public void LoadFromBytes(byte[] byteBuf, int offset)
		{
			#region Тип секции - старший полубайт
			SectionType = SectionTypes.Other;
			// The high nibble picks the type; values other than 1-4 keep Other.
			switch (byteBuf[offset] & 0xF0u)
			{
				case 0x10:
					SectionType = SectionTypes.ArcHour;
					break;
				case 0x20:
					SectionType = SectionTypes.ArcDay;
					break;
				case 0x30:
					SectionType = SectionTypes.Journal;
					break;
				case 0x40:
					SectionType = SectionTypes.Heap;    // только в архивных файлах
					break;
			}
			#endregion
			SectionTypeLSB = (byte)(byteBuf[offset] & 0x0Fu);
			// Two-byte fields are little-endian: bytes 0x10, 0x02 give 0x0210.
			NumberOfRecords = (ushort)((byteBuf[offset + 2] << 8) | byteBuf[offset + 1]);
			SingleRecordSize = byteBuf[offset + 3];
			BeginRecordNumber = (ushort)((byteBuf[offset + 5] << 8) | byteBuf[offset + 4]);
			WritePointer = (ushort)((byteBuf[offset + 7] << 8) | byteBuf[offset + 6]);
		}
	}
}
