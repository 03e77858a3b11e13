using System;
using Xunit;
using static CM200_Net.CM200;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CM200_Net.Tests
{
    // The driver stand-in keeps its boards process-wide, so each test opens the boards it uses afresh.
    public class CM200Tests
    {
        static void Open(byte board)
        {
            CM200_CloseBoard(board);
            Assert.Equal(ERR_NO_ERR, CM200_ActiveBoard(board));
        }

        static void Send(byte board, byte port, uint id, params byte[] data) =>
            Assert.Equal(ERR_NO_ERR, CM200_SendCANMsg(board, port, 0, id, 0, (byte)data.Length, data));

        static ushort RxCount(byte board, byte port)
        {
            Assert.Equal(ERR_NO_ERR, CM200_RxMsgCount(board, port, out ushort count));
            return count;
        }

        static ulong ReceiveTime(byte board, byte port)
        {
            Assert.Equal(ERR_NO_ERR, CM200_ReceiveCANMsg(board, port, out _, out _, out _, out _, new byte[8], out uint upper, out uint lower));
            return ((ulong)upper << 32) | lower;
        }

        [Fact]
        public void FindsTheBoardsWithoutOpeningThem()
        {
            Assert.NotEqual(0, CM200_GetDllVersion());
            Assert.Equal(ERR_NO_ERR, CM200_TotalBoard(out byte total));
            CM200_TotalCM200Board(out byte cm200s);
            CM200_TotalDNM200Board(out byte dnm200s);
            CM200_TotalCPM200Board(out byte cpm200s);
            Assert.Equal((3, 1, 1, 1), (total, cm200s, dnm200s, cpm200s));
            Assert.Equal(ERR_NO_ERR, CM200_GetCPM200BoardSwitchNo(0, out byte cpm200));
            Assert.Equal(2, cpm200);
            Assert.Equal(ERR_BOARD_NUMBER_ERROR, CM200_GetCM200BoardSwitchNo(1, out _));
            Assert.Equal(ERR_NO_ERR, CM200_GetCardPortNum(0, out byte ports));
            Assert.Equal(2, ports);
            CM200_GetDipSWValue(1, out byte dip);
            Assert.Equal(1, dip);
            Assert.Equal(ERR_NO_ERR, CM200_GetBoardInf(1, out _, out _, out _, out _, out _, out uint irq));
            Assert.NotEqual(0u, irq);
        }

        [Fact]
        public void OpensManagesAndClosesABoard()
        {
            Open(0);
            CM200_BoardIsActive(0, out byte active);
            Assert.Equal(1, active);
            Assert.Equal(ERR_NO_ERR, CM200_CheckMCUMode(0, out byte mode));
            Assert.Equal(0, mode);
            Assert.Equal(ERR_NO_ERR, CM200_SetSystemDebugMsg(0, 1));
            Assert.Equal(ERR_SYS_SET_DEBUG_MSG_ERROR, CM200_SetSystemDebugMsg(0, 2));
            CM200_SetSystemDebugMsg(0, 0);

            CM200_EnableCAN(0, 0);
            CM200_EnableCAN(0, 1);
            Assert.Equal(ERR_NO_ERR, CM200_AdjustDateTime(0));
            Send(0, 0, 1);
            ulong utc = (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() * 1000;
            Assert.InRange(ReceiveTime(0, 1), utc - 1_000_000, utc + 1_000_000);

            Send(0, 0, 1);
            Assert.Equal(ERR_NO_ERR, CM200_HardwareReset(0));
            Assert.Equal(0, RxCount(0, 1));
            CM200_CANGetStatus(0, 1, out byte status);
            Assert.Equal(0, status);
            CM200_EnableCAN(0, 0);
            CM200_EnableCAN(0, 1);
            Send(0, 0, 1);
            Assert.InRange(ReceiveTime(0, 1), 0ul, 1_000_000ul);

            Assert.Equal(ERR_NO_ERR, CM200_CloseBoard(0));
            CM200_BoardIsActive(0, out active);
            Assert.Equal(0, active);
        }

        [Fact]
        public void ConfiguresCanPorts()
        {
            Open(0);
            Assert.Equal(ERR_NO_ERR, CM200_SetCANConfig(0, 1, 250000, 80, 1, 0x100, 0x700));
            Assert.Equal(ERR_NO_ERR, CM200_EnableCAN(0, 1));
            Assert.Equal(ERR_NO_ERR, CM200_CANReset(0, 1));
            CM200_GetCANConfig(0, 1, out uint baud, out uint sample, out byte filter, out uint arbit, out uint mask);
            Assert.Equal((250000u, 80u, (byte)1, 0x100u, 0x700u), (baud, sample, filter, arbit, mask));
            CM200_CANGetStatus(0, 1, out byte status);
            Assert.Equal(1, status);

            Assert.Equal(ERR_NO_ERR, CM200_CANInit(0, 1));
            CM200_GetCANConfig(0, 1, out baud, out sample, out filter, out arbit, out mask);
            Assert.Equal((500000u, 75u, (byte)0, 0u, 0u), (baud, sample, filter, arbit, mask));
            CM200_CANGetStatus(0, 1, out status);
            Assert.Equal(0, status);
            CM200_EnableCAN(0, 1);
            Assert.Equal(ERR_NO_ERR, CM200_DisableCAN(0, 1));
            CM200_CANGetStatus(0, 1, out status);
            Assert.Equal(0, status);
        }

        [Fact]
        public void SendsAFrameToEveryOtherPortOnTheBus()
        {
            Open(0);
            Open(1);
            CM200_EnableCAN(0, 0);
            CM200_EnableCAN(0, 1);
            CM200_EnableCAN(1, 0);
            Send(0, 0, 0x1ABCDEF0, 1, 2, 3);
            Assert.Equal((0, 1, 1), (RxCount(0, 0), RxCount(0, 1), RxCount(1, 0)));
            CM200_CANGetStatus(0, 1, out byte status);
            Assert.Equal(3, status);

            var data = new byte[8];
            Assert.Equal(ERR_NO_ERR, CM200_ReceiveCANMsg(0, 1, out byte mode, out uint id, out byte rtr, out byte len, data, out _, out _));
            Assert.Equal((0, 0x1ABCDEF0u, 0, 3), (mode, id, rtr, len));
            Assert.Equal(new byte[] { 1, 2, 3, 0, 0, 0, 0, 0 }, data);
            CM200_IsTxTimeout(0, 0, out byte timeout);
            Assert.Equal(0, timeout);

            for (int i = 0; i < 70; i++) Send(0, 0, (uint)i);
            Assert.Equal(64, RxCount(1, 0));
            Assert.Equal(ERR_NO_ERR, CM200_ClearRxSoftBuffer(1, 0));
            Assert.Equal(0, RxCount(1, 0));
            CM200_CloseBoard(1);
        }

        [Fact]
        public void BoardErrors()
        {
            Assert.Equal(ERR_BOARD_NUMBER_ERROR, CM200_GetCardPortNum(3, out _));
            Assert.Equal(ERR_BOARD_NUMBER_ERROR, CM200_ActiveBoard(3));
            CM200_CloseBoard(2);
            Assert.Equal(ERR_BOARD_UNACTIVE_ERROR, CM200_EnableCAN(2, 0));
            Assert.Equal(ERR_BOARD_UNACTIVE_ERROR, CM200_CloseBoard(2));
            Open(2);
            Assert.Equal(ERR_BOARD_ALREADY_ACTIVE_ERROR, CM200_ActiveBoard(2));
            Assert.Equal(ERR_PORT_NUMBER_ERROR, CM200_EnableCAN(2, 1));
        }

        [Fact]
        public void ConfigurationOutOfRangeChangesNothing()
        {
            Open(0);
            CM200_SetCANConfig(0, 0, 125000, 60, 0, 0, 0);
            Assert.Equal(ERR_SYS_CAN_CONFIG_ERROR, CM200_SetCANConfig(0, 0, 1000001, 60, 0, 0, 0));
            Assert.Equal(ERR_SYS_CAN_CONFIG_ERROR, CM200_SetCANConfig(0, 0, 125000, 100, 0, 0, 0));
            Assert.Equal(ERR_SYS_CAN_CONFIG_ERROR, CM200_SetCANConfig(0, 0, 125000, 60, 2, 0, 0));
            CM200_GetCANConfig(0, 0, out uint baud, out uint sample, out byte filter, out _, out _);
            Assert.Equal((125000u, 60u, (byte)0), (baud, sample, filter));
        }

        [Fact]
        public void FrameErrors()
        {
            Open(0);
            CM200_EnableCAN(0, 0);
            Assert.Equal(ERR_SIZE_OF_DATA_OVER_RANGE, CM200_SendCANMsg(0, 0, 0, 1, 0, 9, new byte[9]));
            Send(0, 0, 1);
            CM200_IsTxTimeout(0, 0, out byte timeout);
            Assert.Equal(1, timeout);
            CM200_CANGetStatus(0, 0, out byte status);
            Assert.Equal(5, status);
            Assert.Equal(ERR_NO_ERR, CM200_ClearBufferStatus(0, 0));
            CM200_IsTxTimeout(0, 0, out timeout);
            Assert.Equal(0, timeout);

            CM200_SetCANConfig(0, 1, 500000, 75, 1, 0x120, 0x7F0);
            CM200_EnableCAN(0, 1);
            Send(0, 0, 0x135);
            Send(0, 0, 0x12F);
            Assert.Equal(1, RxCount(0, 1));
            CM200_ReceiveCANMsg(0, 1, out _, out uint id, out _, out _, new byte[8], out _, out _);
            Assert.Equal(0x12Fu, id);
            Assert.Equal(ERR_SYS_SOFTBUFF_IS_EMPTY, CM200_ReceiveCANMsg(0, 1, out _, out _, out _, out _, new byte[8], out _, out _));
        }
    }
}
