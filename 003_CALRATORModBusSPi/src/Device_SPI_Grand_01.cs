using System;
using CALRATOR.ModBusAPI;

namespace CALRATOR.ModBus.SPISC
{
	[Serializable]
	class Device_SPI_Grand_01 : ModBusSlaveDevice
	{
		#region Параметры соединения в ЛС

		/// <summary>
		/// Word order applied to every 32- and 64-bit variable of this device. 16-bit variables are
		/// built without it, so changing it reinterprets every multi-register value at once.
		/// </summary>
		internal static ModBusBytesOrder bytesOrder = ModBusBytesOrder.BE_3412; // Старший--младший

		#endregion

		/// <summary>
		/// Each variable's address is a running counter. After every Add it advances by that
		/// variable's width in registers: 4 for the date, 2 for Float32 and UInt32, 1 for UInt16, 4
		/// for Float64 and UInt64. A wrong step shifts every later address in the region.
		/// </summary>
		public Device_SPI_Grand_01()
			: base(1, "Счётчик газа SPi-Grand", 50, 1000, 1)
		{
			#region Вспомогательные переменные

			// Each group takes the next color in call order, so inserting or reordering groups
			// changes the colors of every group after it.
			ColorPicker cp = new ColorPicker();
			int tmpBeginGroupNumber, tmpEndGroupNumber;

			#endregion

			#region [0x3000 - 0x3FFF] – область мгновенных значений (IR)

			ushort adr = 0x3000;
			// Group bounds are list indices. The begin index is taken before the first Add and the
			// end index after the last; the end is exclusive.
			tmpBeginGroupNumber = variablesList.Count;
			// Текущая дата, время
			variablesList.Add(new ModBusVariableDateSPIGrand("Текущая дата/время", adr, ModBusMemSegment.InputRegisters, ModBusDateTimeViewMode.DateAndTime));
			adr = (ushort)(adr + 4);
			// TotalVolumeGRAND (м3) – количество газа по счетчику
			variablesList.Add(new ModBusVariableFloat32("TotalVolumeGRAND", adr, ModBusMemSegment.InputRegisters, bytesOrder));
			adr = (ushort)(adr + 2);
			// Temperature (°С) – температура газа
			variablesList.Add(new ModBusVariableFloat32("Temperature", adr, ModBusMemSegment.InputRegisters, bytesOrder));
			adr = (ushort)(adr + 2);
			// TemperatureMCU (°С) – температура микроконтроллера (MCU)
			variablesList.Add(new ModBusVariableFloat32("TemperatureMCU", adr, ModBusMemSegment.InputRegisters, bytesOrder));
			adr = (ushort)(adr + 2);
			// CurrentFlowGRAND (м3/час) – текущий расход газа
			variablesList.Add(new ModBusVariableFloat32("CurrentFlowGRAND", adr, ModBusMemSegment.InputRegisters, bytesOrder));
			adr = (ushort)(adr + 2);
			// BalanceFlowGRAND (м3/час) – баланс потоков газа при работе счетчика в 2 трубы
			variablesList.Add(new ModBusVariableFloat32("BalanceFlowGRAND", adr, ModBusMemSegment.InputRegisters, bytesOrder));
			adr = (ushort)(adr + 2);
			// StatusSPiGRAND – статус прибора учета
			variablesList.Add(new ModBusVariableUInt32("StatusSPiGRAND", adr, ModBusMemSegment.InputRegisters, bytesOrder));
			adr = (ushort)(adr + 2);
			// StatusValveGRAND – статус встроенного клапана
			variablesList.Add(new ModBusVariableUInt16("StatusValveGRAND", adr, ModBusMemSegment.InputRegisters));
			// After this single register, the following 32-bit values start at odd addresses:
			// NextWakeupDate at 0x3011 and NextWakeupTime at 0x3013.
			adr += 1;
			// Дата снятия с регулярного энергопотребления
			variablesList.Add(new ModBusVariableUInt32("NextWakeupDate", adr, ModBusMemSegment.InputRegisters, bytesOrder));
			adr = (ushort)(adr + 2);
			// Время снятия с регулярного энергопотребления
			variablesList.Add(new ModBusVariableUInt32("NextWakeupTime", adr, ModBusMemSegment.InputRegisters, bytesOrder));
			adr = (ushort)(adr + 2);
			// TotalVolume 1…6 (м3) – количество газа дополнительными ИЭУ
			for (int i = 1; i <= 6; i++)
			{
				// Six values from 0x3015 to 0x301F, two registers apart; StatusExValve then lands
				// at 0x3021.
				variablesList.Add(new ModBusVariableFloat32("TotalVolume " + i.ToString(), adr, ModBusMemSegment.InputRegisters, bytesOrder));
				adr = (ushort)(adr + 2);
			}
			// StatusExValve – статус встроенного клапана
			variablesList.Add(new ModBusVariableUInt16("StatusExValve", adr, ModBusMemSegment.InputRegisters));
			adr += 1;

			// Переменные TFG
			// TotalVolume TFG (нм3) – количество газа по счетчику
			variablesList.Add(new ModBusVariableFloat64("TotalVolumeGRAND_normal", adr, ModBusMemSegment.InputRegisters, bytesOrder));
			adr += 4;

			// TotalVolume 1…6 (нм3) – количество газа дополнительными ИЭУ
			for (int i = 1; i <= 6; i++)
			{
				// Six 4-register values at 0x3026, 0x302A … 0x303A, following
				// TotalVolumeGRAND_normal at 0x3022.
				variablesList.Add(new ModBusVariableFloat64(
					String.Format("TotalVolume{0}_normal", i),
					adr, ModBusMemSegment.InputRegisters, bytesOrder));
				adr += 4;
			}

			// BalanceVolume 1…6
			for (int i = 1; i <= 6; i++)
			{
				variablesList.Add(new ModBusVariableFloat32("BalanceVolume " + i.ToString(), adr, ModBusMemSegment.InputRegisters, bytesOrder));
				adr = (ushort)(adr + 2);
			}
			// BalanceVolume 1..6 occupy 0x303E..0x3049, so this region ends before 0x304A.
			tmpEndGroupNumber = variablesList.Count;

			MakeNewGroupAndAddToBuf(tmpBeginGroupNumber, tmpEndGroupNumber, cp.GetNextColor(), "Мгновенные значения");

			#endregion

			#region [0x2000 - 0x2FFF] – область корректируемых значений (RW HR)

			// Resulting layout: ports at 0x2004 and 0x2009, ModbusAddress at 0x200A, 32-bit
			// timeouts from 0x200B, SerialNumber at 0x2017, VersionFirmware at 0x201F.
			adr = 0x2000;
			tmpBeginGroupNumber = variablesList.Count;
			// IPAddrServerPrimary – IP-адрес основного сервера
			variablesList.Add(new ModBusVariableUInt64("IPAddrServerPrimary", adr, ModBusMemSegment.HoldingRegisters, bytesOrder));
			adr += 4;
			// IPPortPrimary – IP-порт основного сервера
			variablesList.Add(new ModBusVariableUInt16("IPPortPrimary", adr, ModBusMemSegment.HoldingRegisters));
			adr++;
			// IPAddrServerReserve – IP-адрес резервного сервера
			variablesList.Add(new ModBusVariableUInt64("IPAddrServerReserve", adr, ModBusMemSegment.HoldingRegisters, bytesOrder));
			adr += 4;
			// IPPortReserve – IP-порт резервного сервера
			variablesList.Add(new ModBusVariableUInt16("IPPortReserve", adr, ModBusMemSegment.HoldingRegisters));
			adr++;
			// ModbusAddress(№ устр.) – сетевой адрес ModBus
			variablesList.Add(new ModBusVariableUInt16("ModbusAddress", adr, ModBusMemSegment.HoldingRegisters));
			adr++;
			// TimeoutSpaceGPRS (секунд) – задержка сеанса связь по GPRS
			variablesList.Add(new ModBusVariableUInt32("TimeoutSpaceGPRS", adr, ModBusMemSegment.HoldingRegisters, bytesOrder));
			adr = (ushort)(adr + 2);
			// TimeoutPacketGPRS (секунд) – задержка пакетов данных в сеансе по GPRS
			variablesList.Add(new ModBusVariableUInt32("TimeoutPacketGPRS", adr, ModBusMemSegment.HoldingRegisters, bytesOrder));
			adr = (ushort)(adr + 2);
			// TimeoutSpaceCabel (секунд) – задержка в сеансе связи по интерфейсу USB
			variablesList.Add(new ModBusVariableUInt32("TimeoutSpaceCabel", adr, ModBusMemSegment.HoldingRegisters, bytesOrder));
			adr = (ushort)(adr + 2);
			// TimeoutPacketCabel (секунд) – задержка пакетов данных в сеансе по USB
			variablesList.Add(new ModBusVariableUInt32("TimeoutPacketCabel", adr, ModBusMemSegment.HoldingRegisters, bytesOrder));
			adr = (ushort)(adr + 2);
			// ConnectRepeat – повтор попытки соединения
			variablesList.Add(new ModBusVariableUInt32("ConnectRepeat", adr, ModBusMemSegment.HoldingRegisters, bytesOrder));
			adr = (ushort)(adr + 2);
			// WeightImpulseGRAND – значение одного импульса счетчика
			variablesList.Add(new ModBusVariableFloat32("WeightImpulseGRAND", adr, ModBusMemSegment.HoldingRegisters, bytesOrder));
			adr = (ushort)(adr + 2);
			// SerialNumber – заводской номер изделия
			variablesList.Add(new ModBusVariableTelefonAKO_00("SerialNumber", adr, ModBusMemSegment.HoldingRegisters, false));
			// The step of 8 is fixed here rather than read from the variable, so the next address
			// assumes the string spans 8 registers.
			adr = (ushort)(adr + 8);

			// Text FW Version
			variablesList.Add(new ModBusVariableTelefonAKO_00("VersionFirmware", adr, ModBusMemSegment.HoldingRegisters, false));
			adr = (ushort)(adr + 8);

			tmpEndGroupNumber = variablesList.Count;

			MakeNewGroupAndAddToBuf(tmpBeginGroupNumber, tmpEndGroupNumber, cp.GetNextColor(), "Настроечные коэф.");

			#endregion

			#region [0x1000 - 0x1FFF] – область корректируемых значений (RW HR)

			adr = 0x1000;
			// tmpIndex runs across all groups and names the pairs F1/Q1..F256/Q256. It is never
			// reset per group.
			int tmpIndex = 0;

			// Коэф. F/Q : 256 пар в 11 группах
			for (int i = 0; i < 11; i++)
			{
				// Each pair takes 4 registers: pair n (counting from 1) has F at 0x1000 + 4*(n-1)
				// and Q two registers later, so F256 is at 0x13FC and Q256 at 0x13FE. Ten groups
				// hold 25 pairs each and the eleventh holds the remaining 6.
				tmpBeginGroupNumber = variablesList.Count;
				// Цикл в группе по 25 пар
				for (int j = 0; j < 25 && tmpIndex < 256; tmpIndex++, j++)
				{
					// Настраиваемые коэффициенты Fqn/Qqn  калибровки счетчика газа

					variablesList.Add(new ModBusVariableFloat32("F" + (tmpIndex + 1).ToString(), adr, ModBusMemSegment.HoldingRegisters, bytesOrder));
					adr = (ushort)(adr + 2);
					variablesList.Add(new ModBusVariableFloat32("Q" + (tmpIndex + 1).ToString(), adr, ModBusMemSegment.HoldingRegisters, bytesOrder));
					adr = (ushort)(adr + 2);
				}
				tmpEndGroupNumber = variablesList.Count;

				// Group titles count from 1, following the outer loop index 0..10.
				MakeNewGroupAndAddToBuf(tmpBeginGroupNumber, tmpEndGroupNumber, cp.GetNextColor(), "Коэффициенты калибровки " + (i + 1).ToString());
			}
			#endregion
		}
	}
}
