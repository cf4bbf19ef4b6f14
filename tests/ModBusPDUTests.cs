/*
 * Checks the PDUs that ModBusMasterDevice builds and parses, with no serial line involved.
 * LoopMaster overrides the send and receive hooks. MakeADUAndSend records the outgoing PDU from
 * ioBuffer at PDUOffset as hex in Sent, and ReceiveADU copies the test's Reply into that same
 * place. Requests therefore go through the base class's normal read and write paths. Each test
 * sets Reply before a call, then checks Sent, the returned flag, the error and the variable's
 * value.
 */
using System;
using System.Drawing;
using CALRATOR.ModBusAPI;
using Xunit;

namespace CALRATOR.Tests
{
    // Запросы идут через ModBusMasterDevice, как в программе; линия подменена: запрос запоминается, ответ задан тестом
    class LoopMaster : ModBusMasterDevice
    {
        /// <summary>
        /// Hex text of the last PDU sent, such as "03-01-02-00-02". A test can null it to detect
        /// that nothing was sent.
        /// </summary>
        public string Sent;
        /// <summary>
        /// The PDU to return for the next request. It must be set before every call because
        /// ReceiveADU copies it as it is.
        /// </summary>
        public byte[] Reply;
        public LoopMaster() : base("loop", 1, 260) { }
        public override void ClearRxTxBuffers() { }
        public override bool Connect() { return true; }
        public override void Disconnect() { }
        public override bool IsConnected { get { return true; } }
        /// <summary>
        /// Framing is skipped: only the PDU bytes are captured, and sending always succeeds.
        /// </summary>
        protected override bool MakeADUAndSend(byte slaveDeviceMBAddress, int sendingPDUSize)
        {
            Sent = BitConverter.ToString(ioBuffer, PDUOffset, sendingPDUSize);
            return true;
        }
        protected override bool ReceiveADU(byte slaveDeviceMBAddress, ref int receivedPDUSize, int responseTimeOut)
        {
            // The reply goes where a real frame's PDU would sit, and its length becomes the
            // received PDU size that the base class parses.
            Reply.CopyTo(ioBuffer, PDUOffset);
            receivedPDUSize = Reply.Length;
            return true;
        }
    }

    public class ModBusPDUTests
    {
        const ModBusMemSegment HR = ModBusMemSegment.HoldingRegisters;

        static LoopMaster MasterWith(ModBusSlaveDevice dev)
        {
            var master = new LoopMaster();
            master.AddSlaveDevice(dev);
            return master;
        }

        [Fact]
        public void VariableIsWrittenAndReadBack()
        {
            var dev = new ModBusSlaveDevice(1, "dev", 0, 100, 0);
            // A 32-bit unsigned value at holding register 0x0102 in BE_3412 order, so it spans two
            // registers.
            var v = new ModBusVariableUInt32("v", 0x0102, HR, ModBusBytesOrder.BE_3412);
            dev.AddVariable(v);
            var master = MasterWith(dev);
            ModBusError err = ModBusError.IllegalFunction;

            // 305419896 is 0x12345678. The write PDU is function 16, address 01-02, quantity 2,
            // byte count 4, then the bytes in BE_3412 order. The reply echoes the address and
            // quantity.
            v.StringValue = "305419896";
            master.Reply = new byte[] { 0x10, 0x01, 0x02, 0x00, 0x02 };
            Assert.True(master.WriteVariableValue(0, 0, ref err));
            Assert.Equal("10-01-02-00-02-04-12-34-56-78", master.Sent);
            Assert.Equal(ModBusError.None, err);

            // The value is cleared first, so the read must restore it from the reply: function 3,
            // byte count 4, data 12-34-56-78.
            v.StringValue = "0";
            master.Reply = new byte[] { 0x03, 0x04, 0x12, 0x34, 0x56, 0x78 };
            Assert.True(master.ReadVariableValue(0, 0, ref err));
            // The read request is function 3 for two registers from 0x0102.
            Assert.Equal("03-01-02-00-02", master.Sent);
            Assert.Equal("305419896", v.StringValue);
        }

        [Theory]
        [InlineData(false, new byte[] { 0x83, 0x02 }, ModBusError.IllegalDataAddress)]
        [InlineData(false, new byte[] { 0x03, 0x02, 0x00, 0x07 }, ModBusError.SlaveDeviceFailure)]
        [InlineData(true, new byte[] { 0x90, 0x06 }, ModBusError.SlaveDeviceBusy)]
        [InlineData(true, new byte[] { 0x10, 0x01, 0x03, 0x00, 0x02 }, ModBusError.SlaveDeviceFailure)]
        public void BadReplyGivesItsError(bool write, byte[] reply, ModBusError expected)
        {
            var dev = new ModBusSlaveDevice(1, "dev", 0, 100, 0);
            var v = new ModBusVariableUInt32("v", 0x0102, HR, ModBusBytesOrder.BE_3412);
            dev.AddVariable(v);
            var master = MasterWith(dev);
            master.Reply = reply;
            ModBusError err = ModBusError.None;
            Assert.False(write ? master.WriteVariableValue(0, 0, ref err) : master.ReadVariableValue(0, 0, ref err));
            Assert.Equal(expected, err);
            // ErrorMessage is expected to be the error's enum name. The variable keeps its initial
            // 0 after every failure.
            Assert.Equal(expected.ToString(), master.ErrorMessage);
            Assert.Equal("0", v.StringValue);
        }

        [Fact]
        public void InputRegisterIsReadWithItsFunctionAndNeverWritten()
        {
            var dev = new ModBusSlaveDevice(1, "dev", 0, 100, 0);
            var v = new ModBusVariableUInt16("v", 7, ModBusMemSegment.InputRegisters);
            dev.AddVariable(v);
            var master = MasterWith(dev);
            ModBusError err = ModBusError.None;
            // Byte count 2, then the value 0x002A, which is 42.
            master.Reply = new byte[] { 0x04, 0x02, 0x00, 0x2A };
            Assert.True(master.ReadVariableValue(0, 0, ref err));
            // An input register is read with function 4, one register at address 7.
            Assert.Equal("04-00-07-00-01", master.Sent);
            Assert.Equal("42", v.StringValue);
            // Sent is cleared so the test can see that the write attempt sends nothing and returns
            // false.
            master.Sent = null;
            Assert.False(master.WriteVariableValue(0, 0, ref err));
            Assert.Null(master.Sent);
        }

        [Fact]
        public void GroupSpanIsReadInOneBlockAndLoaded()
        {
            var dev = new ModBusSlaveDevice(1, "dev", 0, 100, 0);
            // a (address 10) and the float b (addresses 12–13) are holding registers; c at address
            // 11 is an input register.
            var a = new ModBusVariableUInt16("a", 10, HR);
            var b = new ModBusVariableFloat32("b", 12, HR, ModBusBytesOrder.BE_3412);
            var c = new ModBusVariableUInt16("c", 11, ModBusMemSegment.InputRegisters);
            dev.AddVariable(a);
            dev.AddVariable(b);
            dev.AddVariable(c);
            dev.MakeNewGroupAndAddToBuf(0, 3, color: Color.Red, gName: "g");
            ModbusVariablesGroup g = dev.GroupsList[0];
            // The holding span runs from 10 to 13, which is four registers and includes 11 even
            // though no holding variable uses it. The input span is address 11 alone.
            Tuple<ushort, ushort> span = g.GetHRegistersInfo();
            Assert.Equal(Tuple.Create((ushort)10, (ushort)4), span);
            Assert.Equal(Tuple.Create((ushort)11, (ushort)1), g.GetIrRegistersInfo());

            // Как Form1: блок регистров читается одним запросом, раскладывается в байты и отдаётся группе
            var master = MasterWith(dev);
            // Function 3 with 8 data bytes: 00-07 for a, FF-FF for register 11, then 3F-C0-00-00,
            // which is 1.5 as a float in BE_3412 order.
            master.Reply = new byte[] { 0x03, 0x08, 0x00, 0x07, 0xFF, 0xFF, 0x3F, 0xC0, 0x00, 0x00 };
            // 125 is the largest register count a single Modbus read returns, so any span fits
            // this buffer.
            ushort[] regs = new ushort[125];
            ModBusError err;
            Assert.True(master.ReadRegVariables(0, false, span.Item1, span.Item2, out err, regs));
            Assert.Equal("03-00-0A-00-04", master.Sent);
            byte[] bytes = new byte[250];
            // The registers are unpacked big-endian, two bytes per register, into the layout
            // LoadRegisters takes. The span start tells it which address byte 0 stands for.
            for (int i = 0; i < span.Item2; i++)
            {
                bytes[2 * i] = (byte)(regs[i] >> 8);
                bytes[2 * i + 1] = (byte)(regs[i] & 0xff);
            }
            g.LoadRegisters(bytes, span.Item1, span.Item2, false);
            Assert.Equal("7", a.StringValue);
            Assert.Equal(1.5.ToString(), b.StringValue);
            // c is an input register, so loading the holding span leaves it at 0 even though FF-FF
            // sits at its address.
            Assert.Equal("0", c.StringValue);
            Assert.Equal(ModBusError.None, g.LastError);
        }
    }
}
