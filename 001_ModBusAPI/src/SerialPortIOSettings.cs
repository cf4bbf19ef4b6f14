/*
 * Serializable settings for one serial port: name, baud rate, parity, stop bits and the DTR and
 * RTS line flags. Its three constructors take the basic values, the basic values plus DTR/RTS, or
 * another instance to copy field by field. ToString formats all of it as a Russian one-line
 * description.
 */
using System;
using System.IO.Ports;
using System.Security.Permissions;
using System.Xml.Serialization;

namespace CALRATOR.ModBusAPI
{
    [Serializable()]
    public class SerialPortIOSettings
    {
        public string SerialPortName = string.Empty;
        public int SerialPortBaudRate;
        public Parity SerialPortParity;
        public StopBits SerialPortStopBits;
        public bool DTREnable;
        public bool RTSEnable;
        /// <summary>
        /// DTREnable and RTSEnable keep their default of false with this overload.
        /// </summary>
        public SerialPortIOSettings(string portName, int baudRate, Parity parity, StopBits stopBits)
        {
            this.SerialPortBaudRate = baudRate;
            this.SerialPortName = portName;
            this.SerialPortParity = parity;
            this.SerialPortStopBits = stopBits;
        }
        public SerialPortIOSettings(string portName, int baudRate, Parity parity, StopBits stopBits, bool useDTR, bool useRTS)
        {
            this.SerialPortBaudRate = baudRate;
            this.SerialPortName = portName;
            this.SerialPortParity = parity;
            this.SerialPortStopBits = stopBits;
            this.DTREnable = useDTR;
            this.RTSEnable = useRTS;
        }
        /// <summary>
        /// Copies every field from src; a null src throws NullReferenceException.
        /// </summary>
        public SerialPortIOSettings(SerialPortIOSettings src)
        {
            this.SerialPortBaudRate = src.SerialPortBaudRate;
            this.SerialPortName = src.SerialPortName;
            this.SerialPortParity = src.SerialPortParity;
            this.SerialPortStopBits = src.SerialPortStopBits;
            DTREnable = src.DTREnable;
            RTSEnable = src.RTSEnable;
        }
        public override string ToString()
        {
            return string.Format("Порт {0}: скорость = {1}, чётность = {2}, стоповых бит = {3}, DSR = {4}, RTS = {5}", this.SerialPortName, this.SerialPortBaudRate, this.SerialPortParity, this.SerialPortStopBits, DTREnable, RTSEnable);
        }
    }
}
