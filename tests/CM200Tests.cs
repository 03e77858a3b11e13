/*
 * Runs the CM200 wrapper's static calls against three boards, numbered 0 to 2, and checks both the
 * returned codes and the state each call leaves behind. Small helpers turn calls into assertions.
 * Open closes and then reactivates a board so a test does not start from another test's state, and
 * the readers unpack out parameters into plain values. Tests run one after another, as the
 * assembly attribute sets, because board state and isrCalls outlive any single test. Most tests
 * open a board, enable its ports, send frames and then read counts, status or buffers back.
 */
using System;
using System.Text;
using System.Threading;
using Xunit;
using static CM200_Net.CM200;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CM200_Net.Tests
{
    // The driver stand-in keeps its boards process-wide, so each test opens the boards it uses afresh.
    public class CM200Tests
    {
        /// <summary>
        /// Counts handler invocations. Each test that installs Isr resets this to zero first, so
        /// its later assertion sees only that test's calls.
        /// </summary>
        static int isrCalls;
        static readonly UserISR Isr = () => isrCalls++; // kept in a static field, as the wrapper asks

        /// <summary>
        /// Any code other than ERR_NO_ERR fails the test, so each helper call also acts as an
        /// assertion.
        /// </summary>
        static void Ok(short code) => Assert.Equal(ERR_NO_ERR, code);

        static void Open(byte board)
        {
            // Its result is ignored because the board may already be closed, which returns
            // ERR_BOARD_UNACTIVE_ERROR. Closing first keeps ActiveBoard from returning
            // ERR_BOARD_ALREADY_ACTIVE_ERROR.
            CM200_CloseBoard(board);
            Ok(CM200_ActiveBoard(board));
        }

        /// <summary>
        /// Sends with mode 0 and RTR 0, and the length is taken from the params array, so Send(0,
        /// 0, 1) sends an empty frame with ID 1.
        /// </summary>
        static void Send(byte board, byte port, uint id, params byte[] data) =>
            Ok(CM200_SendCANMsg(board, port, 0, id, 0, (byte)data.Length, data));

        static ushort RxCount(byte board, byte port)
        {
            Ok(CM200_RxMsgCount(board, port, out ushort count));
            return count;
        }

        static byte Status(byte board, byte port)
        {
            Ok(CM200_CANGetStatus(board, port, out byte status));
            return status;
        }

        static ulong ReceiveTime(byte board, byte port)
        {
            Ok(CM200_ReceiveCANMsg(board, port, out _, out _, out _, out _, new byte[8], out uint upper, out uint lower));
            // Joins the two 32-bit halves into one 64-bit microsecond value, e.g. upper 1 and
            // lower 5 give 4294967301. The frame's ID and data are discarded.
            return ((ulong)upper << 32) | lower;
        }

        /// <summary>
        /// Reads 1 after Load_IntoDownloadMode and 0 on a freshly opened board or after
        /// Load_RunProgram or Load_Reset.
        /// </summary>
        static byte McuMode(byte board)
        {
            Ok(CM200_CheckMCUMode(board, out byte mode));
            return mode;
        }

        [Fact]
        public void FindsTheBoardsWithoutOpeningThem()
        {
            Assert.NotEqual(0, CM200_GetDllVersion());
            Ok(CM200_TotalBoard(out byte total));
            // These three count calls have their codes ignored; the tuple below checks one board
            // of each type out of three.
            CM200_TotalCM200Board(out byte cm200s);
            CM200_TotalDNM200Board(out byte dnm200s);
            CM200_TotalCPM200Board(out byte cpm200s);
            Assert.Equal((3, 1, 1, 1), (total, cm200s, dnm200s, cpm200s));
            Ok(CM200_GetCPM200BoardSwitchNo(0, out byte cpm200));
            Assert.Equal(2, cpm200);
            // There is only one CM200 board, so index 1 is out of range.
            Assert.Equal(ERR_BOARD_NUMBER_ERROR, CM200_GetCM200BoardSwitchNo(1, out _));
            Ok(CM200_GetCardPortNum(0, out byte ports));
            Ok(CM200_GetDipSWValue(1, out byte dip));
            // Board 0 has two CAN ports and board 1 reads DIP value 1.
            Assert.Equal((2, 1), (ports, dip));
            Ok(CM200_GetBoardInf(1, out _, out _, out _, out _, out _, out uint irq));
            Assert.NotEqual(0u, irq);
        }

        [Fact]
        public void OpensManagesAndClosesABoard()
        {
            Open(0);
            CM200_BoardIsActive(0, out byte active);
            Assert.Equal(1, active);
            Assert.Equal(0, McuMode(0));

            CM200_EnableCAN(0, 0);
            CM200_EnableCAN(0, 1);
            // Sets the board clock to wall time, so the received timestamp falls within one second
            // (1,000,000 us) of the UTC milliseconds times 1000.
            Ok(CM200_AdjustDateTime(0));
            Send(0, 0, 1);
            ulong utc = (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() * 1000;
            Assert.InRange(ReceiveTime(0, 1), utc - 1_000_000, utc + 1_000_000);

            Send(0, 0, 1);
            Ok(CM200_HardwareReset(0));
            // The reset empties port 1's receive buffer and zeroes its status. The ports are
            // enabled again before the next send, and the clock then reads within the first
            // second.
            Assert.Equal((0, 0), (RxCount(0, 1), Status(0, 1)));
            CM200_EnableCAN(0, 0);
            CM200_EnableCAN(0, 1);
            Send(0, 0, 1);
            Assert.InRange(ReceiveTime(0, 1), 0ul, 1_000_000ul);

            Ok(CM200_CloseBoard(0));
            CM200_BoardIsActive(0, out active);
            Assert.Equal(0, active);
        }

        [Fact]
        public void ConfiguresCanPorts()
        {
            Open(0);
            // Arguments after the port are baud 250000, sample point 80, filter mode 1,
            // arbitration 0x100 and mask 0x700.
            Ok(CM200_SetCANConfig(0, 1, 250000, 80, 1, 0x100, 0x700));
            Ok(CM200_EnableCAN(0, 1));
            // Resetting the port keeps its configuration, as the read-back below shows.
            Ok(CM200_CANReset(0, 1));
            Ok(CM200_GetCANConfig(0, 1, out uint baud, out uint sample, out byte filter, out uint arbit, out uint mask));
            Assert.Equal((250000u, 80u, (byte)1, 0x100u, 0x700u), (baud, sample, filter, arbit, mask));
            // An enabled port reads status 1, and 0 once it is disabled.
            Assert.Equal(1, Status(0, 1));
            Ok(CM200_DisableCAN(0, 1));
            Assert.Equal(0, Status(0, 1));

            // CANInit returns the port to 500000 baud, sample point 75 and no filter.
            Ok(CM200_CANInit(0, 1));
            CM200_GetCANConfig(0, 1, out baud, out sample, out filter, out arbit, out mask);
            Assert.Equal((500000u, 75u, (byte)0, 0u, 0u), (baud, sample, filter, arbit, mask));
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
            // Boards 0 and 1 share a bus. A frame from board 0 port 0 reaches every other enabled
            // port, but not the port that sent it.
            Assert.Equal((0, 1, 1), (RxCount(0, 0), RxCount(0, 1), RxCount(1, 0)));
            // Port 1 reads status 3 while the frame waits unread.
            Assert.Equal(3, Status(0, 1));

            var data = new byte[8];
            Ok(CM200_ReceiveCANMsg(0, 1, out byte mode, out uint id, out byte rtr, out byte len, data, out _, out _));
            Assert.Equal((0, 0x1ABCDEF0u, 0, 3), (mode, id, rtr, len));
            // Bytes past len stay zero in the new buffer.
            Assert.Equal(new byte[] { 1, 2, 3, 0, 0, 0, 0, 0 }, data);

            for (int i = 0; i < 70; i++) Send(0, 0, (uint)i);
            // Seventy frames arrive, but the receive count stops at 64.
            Assert.Equal(64, RxCount(1, 0));
            Ok(CM200_ClearRxSoftBuffer(1, 0));
            Assert.Equal(0, RxCount(1, 0));
            CM200_CloseBoard(1);
        }

        [Fact]
        public void SendsCyclicFramesUntilTheirCountIsSpent()
        {
            Open(0);
            CM200_EnableCAN(0, 0);
            CM200_EnableCAN(0, 1);
            // Arguments are ID 0x55, two data bytes, period 100 and a total count of 3. Adding the
            // message sends nothing, as the next assertion shows.
            Ok(CM200_AddCyclicTxMsg(0, 0, 0, 0x55, 0, 2, new byte[] { 1, 2 }, 100, 3, out byte handle));
            Assert.Equal(0, RxCount(0, 1));
            Ok(CM200_EnableCyclicTxMsg(0, 0, handle));
            // Enabling sends the first frame at once.
            Assert.Equal(1, RxCount(0, 1));
            Ok(CM200_DisableCyclicTxMsg(0, 0, handle));
            Thread.Sleep(150);
            Assert.Equal(1, RxCount(0, 1));
            Ok(CM200_CheckCyclicTxRestMsg(0, 0, handle, out uint rest));
            // One of the three frames was sent before the disable, and the 150 ms pause sent no
            // more, leaving 2.
            Assert.Equal(2u, rest);
            CM200_EnableCyclicTxMsg(0, 0, handle);
            Thread.Sleep(250);
            // Within 250 ms the two remaining frames arrive, giving 3 in total, and the remaining
            // count reaches 0.
            Assert.Equal(3, RxCount(0, 1));
            CM200_CheckCyclicTxRestMsg(0, 0, handle, out rest);
            Assert.Equal(0u, rest);
        }

        [Fact]
        public void ReadsAndWritesDpramLittleEndian()
        {
            Open(0);
            Ok(CM200_DPRAMWriteDword(0, 0x100, 0x44332211));
            Ok(CM200_DPRAMWriteWord(0, 0x104, 0x6655));
            Ok(CM200_DPRAMWriteByte(0, 0x106, 0x77));
            Ok(CM200_DPRAMMemset(0, 0x107, 0x88, 2));
            var bytes = new byte[10];
            Ok(CM200_DPRAMReadMultiByte(0, 0x100, bytes, 10));
            // Multi-byte values are stored low byte first: 0x44332211 at 0x100 becomes 11 22 33 44
            // and 0x6655 becomes 55 66. Memset fills 0x107 and 0x108, and 0x109 is untouched.
            Assert.Equal(new byte[] { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88, 0x88, 0 }, bytes);
            Ok(CM200_DPRAMWriteMultiByte(0, 0x200, new byte[] { 1, 2, 3, 4 }, 4));
            CM200_DPRAMReadDword(0, 0x200, out uint dword);
            CM200_DPRAMReadWord(0, 0x201, out ushort word);
            CM200_DPRAMReadByte(0, 0x203, out byte single);
            // The same layout applies when reading: bytes 1 2 3 4 read back as dword 0x04030201,
            // the word at 0x201 covers bytes 2 and 3, and the byte at 0x203 is 4.
            Assert.Equal((0x04030201u, (ushort)0x0302, (byte)4), (dword, word, single));
        }

        [Fact]
        public void TalksToTheUserProgram()
        {
            Open(1);
            // A handler left from an earlier test would make the install return
            // ERR_SYS_USERISR_ALREADY_INSTALL.
            CM200_RemoveUserISR(1);
            isrCalls = 0;
            Ok(CM200_InstallUserISR(1, Isr));
            Ok(CM200_RunUserProgram(1));
            Ok(CM200_SendCmd(1, new byte[] { 9, 8, 7 }, 3));
            var reply = new byte[256];
            Ok(CM200_ReceiveCmd(1, reply, out ushort count));
            // While the user program runs, the command comes back unchanged, and a second read
            // finds nothing left.
            Assert.Equal(new byte[] { 9, 8, 7 }, reply[..count]);
            Assert.Equal(ERR_SYS_NO_DPRAM_COMMDAND, CM200_ReceiveCmd(1, reply, out _));
            Ok(CM200_DPRAMInttToMCU(1, 5));
            Ok(CM200_ReadUserInttType(1, out byte type));
            // One interrupt with type 5 calls the handler once, and ReadUserInttType reports that
            // 5.
            Assert.Equal((1, 5), (isrCalls, type));
            Ok(CM200_EndUserProgram(1));
            Ok(CM200_RemoveUserISR(1));
        }

        [Fact]
        public void UpdatesTheFirmware()
        {
            Open(2);
            Ok(CM200_Load_IntoDownloadMode(2));
            Assert.Equal(1, McuMode(2));
            var name = new byte[32];
            // Before any image is downloaded there is no firmware to run.
            Assert.Equal(ERR_SYS_NO_FW_EXIST_ERROR, CM200_Load_RunProgram(2));
            Ok(CM200_Load_GetMCUStatus(2, out uint status));
            Assert.Equal(1u, status);
            Ok(CM200_Load_Init(2));
            Ok(CM200_Load_DownloadData(2, 1024, 1024, new byte[1024]));
            // Chunks may arrive out of order: the second 1024 bytes are sent before the first, and
            // the total matches the declared size of 2048.
            Ok(CM200_Load_DownloadData(2, 0, 1024, new byte[1024]));
            Ok(CM200_Load_SetFirmwareInfo(2, Encoding.ASCII.GetBytes("fw-1.2\0"), 2026, 12, 13, 10, 20, 30, 2048));
            Ok(CM200_Load_GetFirmwareInfo(2, name, out short year, out byte month, out byte day, out byte hour, out byte minute, out byte second, out uint size));
            // The name is returned with its terminating zero, so the string is cut at the first
            // zero byte.
            Assert.Equal("fw-1.2 2026-12-13 10:20:30 2048", $"{Encoding.ASCII.GetString(name, 0, Array.IndexOf(name, (byte)0))} {year}-{month}-{day} {hour}:{minute}:{second} {size}");
            CM200_Load_GetMCUStatus(2, out status);
            // The loader status reads 1 right after entering download mode and 3 after data and
            // firmware info are set.
            Assert.Equal(3u, status);
            Ok(CM200_Load_GetBLFirmwareVer(2, out ushort bootLoader));
            Assert.NotEqual(0, bootLoader);
            Ok(CM200_Load_RunProgram(2));
            Assert.Equal(0, McuMode(2));

            CM200_Load_IntoDownloadMode(2);
            CM200_DPRAMWriteByte(2, 0, 1);
            Ok(CM200_Load_Reset(2));
            CM200_DPRAMReadByte(2, 0, out byte dpram);
            // Load_Reset leaves download mode and clears the DPRAM byte written just before it.
            Assert.Equal((0, 0), (McuMode(2), dpram));
        }

        [Fact]
        public void BoardErrors()
        {
            // Board numbers run from 0 to 2, so 3 is rejected.
            Assert.Equal(ERR_BOARD_NUMBER_ERROR, CM200_GetCardPortNum(3, out _));
            Assert.Equal(ERR_BOARD_NUMBER_ERROR, CM200_ActiveBoard(3));
            CM200_CloseBoard(2);
            Assert.Equal(ERR_BOARD_UNACTIVE_ERROR, CM200_EnableCAN(2, 0));
            Assert.Equal(ERR_BOARD_UNACTIVE_ERROR, CM200_CloseBoard(2));
            Open(2);
            Assert.Equal(ERR_BOARD_ALREADY_ACTIVE_ERROR, CM200_ActiveBoard(2));
            // Board 2 rejects port 1, unlike board 0, which has two ports.
            Assert.Equal(ERR_PORT_NUMBER_ERROR, CM200_EnableCAN(2, 1));
            Assert.Equal(ERR_SYS_SET_DEBUG_MSG_ERROR, CM200_SetSystemDebugMsg(2, 2));
        }

        [Fact]
        public void ConfigurationOutOfRangeChangesNothing()
        {
            Open(0);
            CM200_SetCANConfig(0, 0, 125000, 60, 0, 0, 0);
            // Baud above 1,000,000, sample point 100 and filter mode 2 are each refused, and the
            // earlier 125000/60/0 setting remains.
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
            // A frame carries at most 8 data bytes.
            Assert.Equal(ERR_SIZE_OF_DATA_OVER_RANGE, CM200_SendCANMsg(0, 0, 0, 1, 0, 9, new byte[9]));
            // Only port 0 of board 0 is enabled here. The send returns ERR_NO_ERR, but a timeout
            // of 1 and status 5 follow, and ClearBufferStatus clears them.
            Send(0, 0, 1);
            CM200_IsTxTimeout(0, 0, out byte timeout);
            Assert.Equal((1, 5), (timeout, Status(0, 0)));
            Ok(CM200_ClearBufferStatus(0, 0));
            CM200_IsTxTimeout(0, 0, out timeout);
            Assert.Equal(0, timeout);

            // With filter mode 1, an ID passes when its bits under mask 0x7F0 equal 0x120: 0x135
            // gives 0x130 and is dropped, while 0x12F gives 0x120 and is kept.
            CM200_SetCANConfig(0, 1, 500000, 75, 1, 0x120, 0x7F0);
            CM200_EnableCAN(0, 1);
            Send(0, 0, 0x135);
            Send(0, 0, 0x12F);
            CM200_ReceiveCANMsg(0, 1, out _, out uint id, out _, out _, new byte[8], out _, out _);
            Assert.Equal(0x12Fu, id);
            Assert.Equal(ERR_SYS_SOFTBUFF_IS_EMPTY, CM200_ReceiveCANMsg(0, 1, out _, out _, out _, out _, new byte[8], out _, out _));
        }

        [Fact]
        public void DpramAndCyclicErrors()
        {
            Open(0);
            // DPRAM addresses run from 0 to 16383. A dword at 16381 would need bytes up to 16384,
            // and a 385-byte memset from 16000 would end at 16384.
            Assert.Equal(ERR_DPRAM_ADDR_OVER_RANGE, CM200_DPRAMWriteDword(0, 16381, 0xFFFFFFFF));
            Assert.Equal(ERR_DPRAM_ADDR_OVER_RANGE, CM200_DPRAMMemset(0, 16000, 1, 385));
            var bytes = new byte[4];
            Ok(CM200_DPRAMReadMultiByte(0, 16380, bytes, 4));
            Assert.Equal(new byte[4], bytes);

            for (int i = 0; i < 16; i++) CM200_AddCyclicTxMsg(0, 1, 0, 1, 0, 0, new byte[0], 10, 1, out _);
            // A port holds 16 cyclic messages, so the seventeenth is refused.
            Assert.Equal(ERR_SYS_SET_CYCLIC_MSG_ERROR, CM200_AddCyclicTxMsg(0, 1, 0, 1, 0, 0, new byte[0], 10, 1, out _));
            Ok(CM200_DeleteCyclicTxMsg(0, 1, 3));
            // A deleted handle can no longer be enabled.
            Assert.Equal(ERR_SYS_SET_CYCLIC_MSG_ERROR, CM200_EnableCyclicTxMsg(0, 1, 3));
            CM200_HardwareReset(0);
            // HardwareReset drops all cyclic messages, so handle 0 is no longer known.
            Assert.Equal(ERR_SYS_SET_CYCLIC_MSG_ERROR, CM200_CheckCyclicTxRestMsg(0, 1, 0, out _));
        }

        [Fact]
        public void UserProgramErrors()
        {
            Open(2);
            CM200_RemoveUserISR(2);
            isrCalls = 0;
            CM200_InstallUserISR(2, Isr);
            Assert.Equal(ERR_SYS_USERISR_ALREADY_INSTALL, CM200_InstallUserISR(2, Isr));
            CM200_RunUserProgram(2);
            CM200_SendCmd(2, new byte[] { 1 }, 1);
            // The echoed reply is discarded, so the next read finds nothing.
            Ok(CM200_ClearReceiveCmd(2));
            Assert.Equal(ERR_SYS_NO_DPRAM_COMMDAND, CM200_ReceiveCmd(2, new byte[256], out _));

            Ok(CM200_EndUserProgram(2));
            // After the user program ends, commands are still accepted but get no reply, and
            // interrupts no longer reach the handler.
            Ok(CM200_SendCmd(2, new byte[] { 1 }, 1));
            Assert.Equal(ERR_SYS_NO_DPRAM_COMMDAND, CM200_ReceiveCmd(2, new byte[256], out _));
            Ok(CM200_DPRAMInttToMCU(2, 5));
            Assert.Equal(0, isrCalls);
            CM200_RemoveUserISR(2);
        }

        [Fact]
        public void LoaderErrors()
        {
            Open(1);
            // Both calls need download mode.
            Assert.Equal(ERR_FIRMWARE_MODE_ERROR, CM200_Load_Init(1));
            Assert.Equal(ERR_FIRMWARE_MODE_ERROR, CM200_Load_SetFirmwareInfo(1, new byte[1], 2026, 1, 1, 0, 0, 0, 0));
            CM200_Load_IntoDownloadMode(1);
            CM200_Load_Init(1);
            // The image area is 256 KiB, so 16 bytes starting 8 bytes before its end overrun it by
            // 8.
            Assert.Equal(ERR_SYS_SIZE_OF_DATA_OVER_RANGE, CM200_Load_DownloadData(1, 256 * 1024 - 8, 16, new byte[16]));
            CM200_Load_DownloadData(1, 0, 16, new byte[16]);
            var name = new byte[33];
            name.AsSpan(0, 32).Fill((byte)'a');
            // Thirty-two characters plus the terminator exceed the name limit.
            Assert.Equal(ERR_SIZE_OF_NAME_OVER_RANGE, CM200_Load_SetFirmwareInfo(1, name, 2026, 1, 1, 0, 0, 0, 16));
            // Size 24 is more than the 16 bytes downloaded and is refused, while 16 is accepted.
            Assert.Equal(ERR_SYS_SET_FW_INFO_ERROR, CM200_Load_SetFirmwareInfo(1, new byte[1], 2026, 1, 1, 0, 0, 0, 24));
            Ok(CM200_Load_SetFirmwareInfo(1, new byte[1], 2026, 1, 1, 0, 0, 0, 16));
            Ok(CM200_Load_RunProgram(1));
        }
    }
}
