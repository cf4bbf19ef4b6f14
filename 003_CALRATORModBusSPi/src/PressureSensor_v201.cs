/*
 * Defines a Modbus slave device whose constructor builds its whole register map as named variables
 * in two address spaces and groups them for display. Input registers start at 0 with measured
 * values followed by reserves. Holding registers restart at 0 with address and control words,
 * identifiers, configuration, nine blocks of calibration coefficients and version values. Each
 * address comes from a running counter stepped by the previous variable's register width, so
 * inserting or removing a variable shifts every later address in that segment.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

using CALRATOR.ModBusAPI;
using CALRATOR.ModBusAPI.Forms;

namespace CALRATOR.ModBus.SPISC
{
	/// <summary>
	/// Only the constructor is declared here; everything else comes from ModBusSlaveDevice.
	/// </summary>
	[Serializable()]
	class PressureSensor_v201 : ModBusSlaveDevice
	{
		public PressureSensor_v201()
			: base(1, "Датчик давления", 50, 1000, 1)
		{
			ColorPicker cpicker = new ColorPicker();
			// The same word order, BE_3412, is passed to every 32-bit variable in both segments.
			ModBusBytesOrder manualBytesOrder = ModBusBytesOrder.BE_3412;
			ModBusVariable mvar;
			bool isMicrochip = false;
			bool isBCD = false;
			int beginRegVar, endRegVar;
			// Running address for the input-register segment; each float32 or uint32 advances it
			// by two.
			ushort regAddr = 0;
			ModBusMemSegment msegment = ModBusMemSegment.InputRegisters;


			beginRegVar = variablesList.Count;
			// These eight values occupy input registers 0–15.
			variablesList.Add(new ModBusVariableFloat32("Давление газа избыточное/абсолютное, Па (Pout)", regAddr, msegment, manualBytesOrder, isMicrochip));
			regAddr += 2;
			variablesList.Add(new ModBusVariableFloat32("Резерв", regAddr, msegment, manualBytesOrder, isMicrochip));
			regAddr += 2;
			variablesList.Add(new ModBusVariableFloat32("Температура газа до коррекции, °С(Praw)", regAddr, msegment, manualBytesOrder, isMicrochip));
			regAddr += 2;
			variablesList.Add(new ModBusVariableFloat32("Температура газа, °С (T)", regAddr, msegment, manualBytesOrder, isMicrochip));
			regAddr += 2;
			variablesList.Add(new ModBusVariableFloat32("Коеффциент передачи тензомоста, усл.ед. (Кшт_З)", regAddr, msegment, manualBytesOrder, isMicrochip));
			regAddr += 2;
			variablesList.Add(new ModBusVariableFloat32("Теоретическое напряжение потенциального выхода в В  / токового входа в А (UI_out)", regAddr, msegment, manualBytesOrder, isMicrochip));
			regAddr += 2;
			variablesList.Add(new ModBusVariableFloat32("Напряжение, измеренное АЦП на пот. выходе, В (U_out_back) в режиме 8h (U_out_back)", regAddr, msegment, manualBytesOrder, isMicrochip));
			regAddr += 2;
			variablesList.Add(new ModBusVariableUInt32("Значение АЦП для тензомоста (Uref=Usup_adc~=3.12) (Kod_Kin_P)", regAddr, msegment, manualBytesOrder, false));
			regAddr += 2;
			// beginRegVar is the list index taken before the adds and variablesList.Count is the
			// index after them, so each group covers exactly the variables just added.
			MakeNewGroupAndAddToBuf(beginRegVar, variablesList.Count, color: cpicker.GetNextColor(), gName: "Параметры 1-8");

			beginRegVar = variablesList.Count;
			// Twelve uint32 reserves fill input registers 16–39; i = 0 lands at 16 and i = 11 at
			// 38.
			for (int i = 0; i < 12; i++)
			{
				mvar = new ModBusVariableUInt32("Резерв " + (i + 1).ToString(), regAddr, msegment, manualBytesOrder, isBCD);
				variablesList.Add(mvar);
				regAddr += 2;
			}
			MakeNewGroupAndAddToBuf(beginRegVar, variablesList.Count, color: cpicker.GetNextColor(), gName: "Параметры 10-14");

			msegment = ModBusMemSegment.HoldingRegisters;
			// Holding registers use a separate counter that starts again at 0, because each
			// segment has its own address space.
			ushort regAddrID = 0;
			beginRegVar = variablesList.Count;
			variablesList.Add(new ModBusVariableUInt32("Сетевой адрес прибора", regAddrID, msegment, manualBytesOrder, false));
			regAddrID += 2;
			mvar = new ModBusVariableUInt32("Регистр управления", regAddrID, msegment, manualBytesOrder, false);
			mvar.ShowHex = true;
			variablesList.Add(mvar);
			regAddrID += 2;


			// Each of these two values spans six registers (4–9 and 10–15); the step of 6 has to
			// match the length argument.
			variablesList.Add(new ModBusVariableTelefonAKO_00("Серийный номер", regAddrID, msegment, 6, true));
			regAddrID += 6;
			variablesList.Add(new ModBusVariableTelefonAKO_00("Наименование прибора", regAddrID, msegment, 6, true));
			regAddrID += 6;
			endRegVar = variablesList.Count;
			MakeNewGroupAndAddToBuf(beginRegVar, endRegVar, color: cpicker.GetNextColor(), gName: "Идентификаторы");

			beginRegVar = variablesList.Count;
			// Holding registers 16–25: two uint32 values followed by three float32 values.
			variablesList.Add(new ModBusVariableUInt32("Период проведения измерений, мсек (Period_oprosa_P)", regAddrID, msegment, manualBytesOrder, false));
			regAddrID += 2;
			variablesList.Add(new ModBusVariableUInt32("резерв ()", regAddrID, msegment, manualBytesOrder, false));
			regAddrID += 2;

			variablesList.Add(new ModBusVariableFloat32("Регистр режима работы (1- кн.свет | 2- кн.P=0 | 4- ош->0V | 8- dac OC | 0x10- округл нуля ) (work_mode)", regAddrID, msegment, manualBytesOrder, isMicrochip));
			regAddrID += 2;
			variablesList.Add(new ModBusVariableFloat32("Регистр режима ацп при измерении давления (0x2009) (adc_P_mode)", regAddrID, msegment, manualBytesOrder, isMicrochip));
			regAddrID += 2;
			variablesList.Add(new ModBusVariableFloat32("Регистр режима ацп при измерении температуры (0x2005) (adc_T_mode)", regAddrID, msegment, manualBytesOrder, isMicrochip));
			regAddrID += 2;
			endRegVar = variablesList.Count;
			MakeNewGroupAndAddToBuf(beginRegVar, endRegVar, color: cpicker.GetNextColor(), gName: "Идентификаторы");
			
			beginRegVar = variablesList.Count;
			// Holding registers 26–43: nine float32 parameters, the last a reserve.
			variablesList.Add(new ModBusVariableFloat32("паспортное значение значение чувствительности ПИП мВ/кПа (S_P)", regAddrID, msegment, manualBytesOrder, isMicrochip));
			regAddrID += 2;
			variablesList.Add(new ModBusVariableFloat32("паспортное значение значение чувствительности термодатчика АЦП, мВ/гр.К (S_T)", regAddrID, msegment, manualBytesOrder, isMicrochip));
			regAddrID += 2;
			variablesList.Add(new ModBusVariableFloat32("паспортное значение напряжения питания ПИП, В (Usup_P)", regAddrID, msegment, manualBytesOrder, isMicrochip));
			regAddrID += 2;


			variablesList.Add(new ModBusVariableFloat32("Макс. давление измеряемого диапазона, Па (Pmax)", regAddrID, msegment, manualBytesOrder, isMicrochip));
			regAddrID += 2;
			variablesList.Add(new ModBusVariableFloat32("Мин. давление измеряемого диапазона, Па (Pmin)", regAddrID, msegment, manualBytesOrder, isMicrochip));
			regAddrID += 2;
			variablesList.Add(new ModBusVariableFloat32("Макс. значение напряжения пот. выхода в В / тока  ток. выхода в А (UIout_max)", regAddrID, msegment, manualBytesOrder, isMicrochip));
			regAddrID += 2;
			variablesList.Add(new ModBusVariableFloat32("Мин. значение напряжения пот. выхода в В / тока  ток. выхода в А (UIout_min)", regAddrID, msegment, manualBytesOrder, isMicrochip));
			regAddrID += 2;
			variablesList.Add(new ModBusVariableFloat32("Коэффициент усиления ADC (Kou_adc)", regAddrID, msegment, manualBytesOrder, isMicrochip));
			regAddrID += 2;
			variablesList.Add(new ModBusVariableFloat32("резерв ()", regAddrID, msegment, manualBytesOrder, isMicrochip));
			regAddrID += 2;

			endRegVar = variablesList.Count;
			MakeNewGroupAndAddToBuf(beginRegVar, endRegVar, color: cpicker.GetNextColor(), gName: "Идентификаторы");

			// Nine calibration groups of 51 float32 coefficients, 102 registers each, starting at
			// register 44. Group n starts at 44 + 102·n, so F[0,1] sits at 146 and F[50,8] at 960,
			// and the loop leaves regAddrID at 962.
			for (int n = 0; n < 9; n++)
			{
				beginRegVar = variablesList.Count;
				int countF = 51;

				for (int i = 0; i < countF; i++)
				{
					variablesList.Add(new ModBusVariableFloat32(String.Format("F[{0},{1}] - Коэффициент коррекции давления", i, n), regAddrID, msegment, manualBytesOrder, isMicrochip));
					regAddrID += 2;
				}
				endRegVar = variablesList.Count;
				MakeNewGroupAndAddToBuf(beginRegVar, endRegVar, color: cpicker.GetNextColor(), gName: "Калибровка");

			}

			// Two version values and four reserves follow the calibration data at holding
			// registers 962–973.
			beginRegVar = variablesList.Count;
			variablesList.Add(new ModBusVariableFloat32("Версия метролог. значимого ПО (Ver_MZPO)", regAddrID, msegment, manualBytesOrder, isMicrochip));
			regAddrID += 2;
			variablesList.Add(new ModBusVariableFloat32("Версия метролог. незначимого ПО (Ver_MNZPO)", regAddrID, msegment, manualBytesOrder, isMicrochip));
			regAddrID += 2;
			for (int i = 0; i < 4; i++)
			{
				variablesList.Add(new ModBusVariableFloat32("Резерв " + (i+1).ToString(), regAddrID, msegment, manualBytesOrder, isMicrochip));
				regAddrID += 2;
			}
			endRegVar = variablesList.Count;
			MakeNewGroupAndAddToBuf(beginRegVar, endRegVar, color: cpicker.GetNextColor(), gName: "Версии ПО");
		}
	}
}
