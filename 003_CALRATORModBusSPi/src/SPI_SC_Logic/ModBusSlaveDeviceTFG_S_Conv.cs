using System;
using CALRATOR.ModBusAPI;

namespace CALRATOR.ModBus.SPI_SC_Logic
{
    /// <summary>
    /// Преобразователь ТФГ-С: карта регистров пуста (ни один файл не описывает его переменные),
    /// архивы читаются FormReadSPiArchieves в режиме TfgConv
    /// </summary>
    [Serializable]
    public class ModBusSlaveDeviceTFG_S_Conv : ModBusSlaveDevice
    {
        public ModBusSlaveDeviceTFG_S_Conv()
            : base(1, "Преобразователь ТФГ-С", 20, 1000, 4)
        {
        }
    }
}
