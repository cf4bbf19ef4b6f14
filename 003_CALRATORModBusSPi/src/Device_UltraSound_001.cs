/*
 * Describes an ultrasonic flowmeter as a ModBus slave by filling variablesList with two blocks of
 * 20 variables each: input registers, then holding registers. In each block the first ten are
 * Float32 and the next ten UInt32, each two registers wide. Each block becomes one colour-coded
 * group through MakeNewGroupAndAddToBuf, using the list count before and after it.
 */
using System;
using CALRATOR.ModBusAPI;

namespace CALRATOR.ModBus.SPISC
{
	/// <summary>
	/// Расходомер ультразвуковой
	/// </summary>
	[Serializable]
	class Device_UltraSound_001 : ModBusSlaveDevice
	{
		public Device_UltraSound_001()
			: base(1, "Расходомер ультразвуковой", 50, 1000, 1)
		{
			#region Вспомогательные переменные

			ColorPicker cp = new ColorPicker();
			// One byte order, LE_1234, applies to every variable in both blocks.
			ModBusBytesOrder bytesOrder = ModBusBytesOrder.LE_1234;   // Старший регистр = младший байт, ...
			bool isMicrochip = false;
			int tmpBeginGroupNumber, tmpEndGroupNumber;

			#endregion

			#region Область регистров IR

			tmpBeginGroupNumber = variablesList.Count;

			ushort adr = 0;
			ModBusMemSegment mbms = ModBusMemSegment.InputRegisters;

			for (int j = 0; j < 20; j++)
			{
				if (j < 10)
				{
					variablesList.Add(new ModBusVariableFloat32(
						String.Format("Параметр №{0} (IR:Float32)", j + 1),
						adr, mbms, bytesOrder, isMicrochip, false));
				}
				else
				{
					variablesList.Add(new ModBusVariableUInt32(
						String.Format("Параметр №{0} (IR:UInt32)", j + 1),
						adr, mbms, bytesOrder, false, false));
				}

				// A 32-bit value spans two 16-bit registers, so variable j sits at 2*j: for j=10,
				// the first UInt32, that is address 20.
				adr += 2;
			}

			tmpEndGroupNumber = variablesList.Count;

			MakeNewGroupAndAddToBuf(tmpBeginGroupNumber, tmpEndGroupNumber, cp.GetNextColor(), "Параметры 1-9");

			#endregion

			#region Область регистров HR

			// adr is not reset here, so the holding-register block starts at 40, right after the
			// 20 input variables.
			mbms = ModBusMemSegment.HoldingRegisters;
			tmpBeginGroupNumber = variablesList.Count;

			for (int j = 0; j < 20; j++)
			{
				if (j < 10)
				{
					variablesList.Add(new ModBusVariableFloat32(
						String.Format("Параметр №{0} (HR:Float32)", j + 1),
						adr, mbms, bytesOrder, isMicrochip, false));
				}
				else
				{
					variablesList.Add(new ModBusVariableUInt32(
						String.Format("Параметр №{0} (HR:UInt32)", j + 1),
						adr, mbms, bytesOrder, false, false));
				}

				adr += 2;
			}

			tmpEndGroupNumber = variablesList.Count;

			MakeNewGroupAndAddToBuf(tmpBeginGroupNumber, tmpEndGroupNumber, cp.GetNextColor(), "Параметры 1-9");

			#endregion
		}
	}
}
