/*
 * Defines a ModBus slave device with base settings and no variables.
 */
using System;
using CALRATOR.ModBusAPI;

namespace CALRATOR.ModBus.SPISC
{
    [Serializable]
    class EmptyDevice_PP : ModBusSlaveDevice
    {
        public EmptyDevice_PP()
            : base(1, "Устройство без параметров", 50, 1000, 1)
        {


        }
    }
}
