/*
 * Declares a managed binding to a native CM200 driver library. It holds a set of Int16 status
 * constants and static P/Invoke entry points that forward straight to exports of CM200_x86.dll,
 * with no managed logic between caller and driver. Every import takes a board number, and the CAN
 * and buffer calls also take a port. Results come back through out parameters or through byte
 * arrays the caller supplies. The class itself holds no state and enforces no call order, so any
 * sequence a caller needs must be kept by the caller.
 */
using System;
using System.Runtime.InteropServices;

namespace CM200_Net
{
    /// <summary>
    /// Every member is static or const, so the class is used through its name and an instance
    /// carries nothing.
    /// </summary>
    public class CM200
    {
        /// <summary>
        /// This is the base for the library-side codes. With the base at zero, the range runs from
        /// ERR_NO_ERR at 0 up to ERR_ALLOC_DATA_BUFFER_ERROR at 13.
        /// </summary>
        const short DLL_ERR_CODE_BASE = 0;                      //DLL 錯誤代碼基底
        /// <summary>
        /// Adding offsets to 0x100 keeps the firmware codes clear of the 0 to 13 library range. For
        /// example, ERR_SYS_CAN_CONFIG_ERROR is 0x100 + 0x09 = 0x109, or 265. No constant uses this
        /// base with offset zero, so 0x100 itself is never defined.
        /// </summary>
        const short SYS_ERR_CODE_BASE = 0x100;                  //SYSTEM 錯誤代碼基底

        /// <summary>
        /// Zero is the only value here meaning no error; every other constant in the class is
        /// nonzero.
        /// </summary>
        public const Int16 ERR_NO_ERR = (DLL_ERR_CODE_BASE + 0);                //無錯誤
        public const Int16 ERR_INIT_DRIVER_ERROR = (DLL_ERR_CODE_BASE + 1);     //驅動程式初始化錯誤
        public const Int16 ERR_COMM_DRIVER_ERROR = (DLL_ERR_CODE_BASE + 2);     //驅動程式通訊錯誤
        public const Int16 ERR_DRIVER_UNINIT_ERROR = (DLL_ERR_CODE_BASE + 3);   //驅動程式解構錯誤
        public const Int16 ERR_ACTIVE_BOARD_ERROR = (DLL_ERR_CODE_BASE + 4);    //驅動 ACTIVE 錯誤
        public const Int16 ERR_BOARD_ALREADY_ACTIVE_ERROR = (DLL_ERR_CODE_BASE + 5); //驅動已經 ACTIVE 錯誤

        public const Int16 ERR_BOARD_UNACTIVE_ERROR = (DLL_ERR_CODE_BASE + 6);  //驅動未ACTIVE 錯誤
        public const Int16 ERR_BOARD_NUMBER_ERROR = (DLL_ERR_CODE_BASE + 7);    //驅動板號錯誤
        public const Int16 ERR_PORT_NUMBER_ERROR = (DLL_ERR_CODE_BASE + 8);     //驅動通訊埠錯誤
        public const Int16 ERR_DPRAM_ADDR_OVER_RANGE = (DLL_ERR_CODE_BASE + 9);   //DPRAM 位置錯誤
        public const Int16 ERR_FIRMWARE_MODE_ERROR = (DLL_ERR_CODE_BASE + 10);     //韌體 MODE 錯誤
        /// <summary>
        /// It is declared as short rather than Int16, which is the same type in C#, so it compares
        /// directly with its Int16 neighbours.
        /// </summary>
        public const short ERR_SIZE_OF_NAME_OVER_RANGE = (DLL_ERR_CODE_BASE + 11);
        public const Int16 ERR_SIZE_OF_DATA_OVER_RANGE = (DLL_ERR_CODE_BASE + 12);   //資料長度錯誤
        public const Int16 ERR_ALLOC_DATA_BUFFER_ERROR = (DLL_ERR_CODE_BASE + 13);   //配置資料緩衝區錯誤

        //以下為韌體所回報的訊息
        public const Int16 ERR_SYS_COMM_ACK_TIMEOUT = (SYS_ERR_CODE_BASE + 0x01);
        /// <summary>
        /// The firmware offsets start at 0x01 and rise by one with no gaps, so each SYS code is
        /// 0x100 plus its listed offset.
        /// </summary>
        public const Int16 ERR_SYS_BOARD_ALREADY_ACTIVE = (SYS_ERR_CODE_BASE + 0x02);
        public const Int16 ERR_SYS_SET_DATETIME_ERROR = (SYS_ERR_CODE_BASE + 0x03);
        public const Int16 ERR_SYS_FIRMWARE_MODE_ERROR = (SYS_ERR_CODE_BASE + 0x04);

        public const Int16 ERR_SYS_INSTALL_IRQ_ERROR = (SYS_ERR_CODE_BASE + 0x05);
        public const Int16 ERR_SYS_ENABLE_PLX_INT_ERROR = (SYS_ERR_CODE_BASE + 0x06);
        public const Int16 ERR_SYS_DISABLE_PLX_INT_ERROR = (SYS_ERR_CODE_BASE + 0x07);
        public const Int16 ERR_SYS_PORT_NUMBER_ERROR = (SYS_ERR_CODE_BASE + 0x08);
        public const Int16 ERR_SYS_CAN_CONFIG_ERROR = (SYS_ERR_CODE_BASE + 0x09);

        public const Int16 ERR_SYS_SET_CYCLIC_MSG_ERROR = (SYS_ERR_CODE_BASE + 0x0A);
        public const Int16 ERR_SYS_SET_DEBUG_MSG_ERROR = (SYS_ERR_CODE_BASE + 0x0B);
        public const Int16 ERR_SYS_SOFTBUFF_IS_EMPTY = (SYS_ERR_CODE_BASE + 0x0C);
        public const Int16 ERR_SYS_SOFTBUFF_IS_FULL = (SYS_ERR_CODE_BASE + 0x0D);
        public const Int16 ERR_SYS_USERISR_ALREADY_INSTALL = (SYS_ERR_CODE_BASE + 0x0E);
        /// <summary>
        /// The name is kept as spelled. Its value is 0x10F, the last code before the 0x110 entry
        /// documented below.
        /// </summary>
        public const short ERR_SYS_NO_DPRAM_COMMDAND = (SYS_ERR_CODE_BASE + 0x0F);

        /// <summary>
        /// 0x100 + 0x10 = 0x110 (272), which keeps the sequence unbroken before 0x111.
        /// </summary>
        public const short ERR_SYS_DOWNLOAD_DATA_ERROR = (SYS_ERR_CODE_BASE + 0x10);
        /// <summary>
        /// Values continue from 0x111 through 0x114 without gaps. A check for 0x101 to 0x114
        /// therefore covers every firmware code defined in this class.
        /// </summary>
        public const Int16 ERR_SYS_GET_FW_INFO_ERROR = (SYS_ERR_CODE_BASE + 0x11);
        public const Int16 ERR_SYS_SET_FW_INFO_ERROR = (SYS_ERR_CODE_BASE + 0x12);
        public const Int16 ERR_SYS_NO_FW_EXIST_ERROR = (SYS_ERR_CODE_BASE + 0x13);
        public const Int16 ERR_SYS_SIZE_OF_DATA_OVER_RANGE = (SYS_ERR_CODE_BASE + 0x14);

        //Initialization Function //--------------------------------------
        //  CM200_GetDllVersion
        //  CM200_GetBoardInf
        //  CM200_TotalBoard
        //  CM200_TotalCM200Board
        //  CM200_TotalDNM200Board
        //  CM200_TotalCPM200Board
        //  CM200_GetCM200BoardSwitchNo
        //  CM200_GetDNM200BoardSwitchNo
        //  CM200_GetCPM200BoardSwitchNo
        //  CM200_ActiveBoard
        //  CM200_CloseBoard
        //  CM200_BoardIsActive
        //  CM200_CheckMCUMode
        //  CM200_HardwareReset
        //  CM200_AdjustDateTime
        [DllImport("CM200_x86.dll")]
        public extern static UInt16 CM200_GetDllVersion();
        /// <summary>
        /// All six identifiers come back through out UInt32 parameters. The board is chosen by a
        /// Byte, so the type alone limits board numbers to 0 to 255.
        /// </summary>
        [DllImport("CM200_x86.dll")]
        public extern static short CM200_GetBoardInf(Byte BoardNo, out UInt32 dwVID, out UInt32 dwDID, out UInt32 dwSVID, out UInt32 dwSDID, out UInt32 dwSAuxID, out UInt32 dwIrqNo);

        //System Function //----------------------------------------------
        //  CM200_TotalBoard
        //  CM200_TotalCM200Board
        //  CM200_TotalDNM200Board
        //  CM200_TotalCPM200Board
        //  CM200_GetCM200BoardSwitchNo
        //  CM200_GetDNM200BoardSwitchNo
        //  CM200_GetCPM200BoardSwitchNo
        //  CM200_GetCardPortNum
        //  CM200_ActiveBoard
        //  CM200_CloseBoard
        //  CM200_BoardIsActive
        //  CM200_CheckMCUMode
        //  CM200_HardwareReset
        //  CM200_AdjustDateTime
        //  CM200_SetSystemDebugMsg
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_TotalBoard(out Byte BoardNo);
        /// <summary>
        /// These counting calls share one shape: an Int16 status return and a single out Byte. A
        /// value above 255 cannot be expressed through this signature.
        /// </summary>
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_TotalCM200Board(out Byte BoardNo);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_TotalDNM200Board(out Byte BoardNo);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_TotalCPM200Board(out Byte BoardNo);
        /// <summary>
        /// Both the BoardCntNo argument and the BoardSwitchNo result are passed through unchanged
        /// as Byte. Any mapping between the two is done by the native library, not here.
        /// </summary>
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_GetCM200BoardSwitchNo(Byte BoardCntNo, out Byte BoardSwitchNo);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_GetDNM200BoardSwitchNo(Byte BoardCntNo, out Byte BoardSwitchNo);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_GetCPM200BoardSwitchNo(Byte BoardCntNo, out Byte BoardSwitchNo);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_GetCardPortNum(Byte BoardNo, out Byte bGetPortNum);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_ActiveBoard(Byte BoardNo);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_CloseBoard(Byte BoardNo);
        /// <summary>
        /// IsActive is returned as a Byte rather than a bool, so callers test it numerically
        /// instead of relying on bool marshaling.
        /// </summary>
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_BoardIsActive(Byte BoardNo, out Byte IsActive);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_CheckMCUMode(Byte BoardNo, out Byte Mode);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_HardwareReset(Byte BoardNo);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_AdjustDateTime(Byte BoardNo);

        //CAN Function
        //  CM200_CANReset
        //  CM200_CANGetStatus
        //  CM200_EnableCAN
        //  CM200_DisableCAN
        //  CM200_SetCANConfig
        //  CM200_GetCANConfig
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_CANReset(Byte BoardNo, Byte Port);
        /// <summary>
        /// The status is returned as a raw Byte, and this wrapper does not interpret it.
        /// </summary>
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_CANGetStatus(Byte BoardNo, Byte Port, out Byte bStatus);

        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_EnableCAN(Byte BoardNo, Byte Port);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_DisableCAN(Byte BoardNo, Byte Port);

        /// <summary>
        /// CM200_SetCANConfig and CM200_GetCANConfig take the same fields in the same order and
        /// types. Values read with Get can therefore be handed back to Set unchanged.
        /// </summary>
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_SetCANConfig(Byte BoardNo, Byte Port, UInt32 BaudRate, UInt32 SamplePoint, Byte FilterMode, UInt32 FilterArbitBit, UInt32 FilterMaskBit);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_GetCANConfig(Byte BoardNo, Byte Port, out UInt32 BaudRate, out UInt32 SamplePoint, out Byte FilterMode, out UInt32 FilterArbitBit, out UInt32 FilterMaskBit);

        //  CM200_AddCyclicTxMsg
        //  CM200_DeleteCyclicTxMsg
        //  CM200_EnableCyclicTxMsg
        //  CM200_DisableCyclicTxMsg
        //  CM200_CheckCyclicTxRestMsg
        //  CM200_IsTxTimeout
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_AddCyclicTxMsg(Byte BoardNo, Byte Port, Byte Mode, UInt32 MsgID, Byte RTR, Byte DataLen, [In, Out] byte[] Data, UInt32 TimePeriod, UInt32 TransmitTimes, out Byte Handle);
        /// <summary>
        /// These calls take the Byte Handle written by CM200_AddCyclicTxMsg, together with the same
        /// BoardNo and Port used when it was added.
        /// </summary>
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_DeleteCyclicTxMsg(Byte BoardNo, Byte Port, Byte Handle);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_EnableCyclicTxMsg(Byte BoardNo, Byte Port, Byte Handle);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_DisableCyclicTxMsg(Byte BoardNo, Byte Port, Byte Handle);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_CheckCyclicTxRestMsg(Byte BoardNo, Byte Port, Byte Handle, out UInt32 RestCount);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_IsTxTimeout(Byte BoardNo, Byte Port, out Byte Status);

        //Communication Function
        //  CM200_ReceiveCANMsg
        //  CM200_SendCANMsg
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_SetSystemDebugMsg(Byte BoardNo, Byte Mode);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_CANInit(Byte BoardNo, Byte Port);


        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_RxMsgCount(Byte BoardNo, Byte Port, out UInt16 MsgCount);
        /// <summary>
        /// Data is marshaled as a pointer to the caller's array without its length. The array must
        /// be allocated before the call and be large enough for whatever the native side writes.
        /// After the call, DataLen gives how many of its bytes are meaningful.
        /// </summary>
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_ReceiveCANMsg(Byte BoardNo, Byte Port, out Byte Mode, out UInt32 MsgID, out Byte RTR, out Byte DataLen, [In, Out] byte[] Data, out UInt32 UpperTime, out UInt32 LowerTime);
        /// <summary>
        /// The native side never receives Data.Length, only DataLen. DataLen must therefore not
        /// exceed the array's size.
        /// </summary>
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_SendCANMsg(Byte BoardNo, Byte Port, Byte Mode, UInt32 MsgID, Byte RTR, Byte DataLen, [In, Out] byte[] Data);

        /// <summary>
        /// All four clear calls share the same BoardNo and Port signature and differ only in the
        /// export they reach.
        /// </summary>
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_ClearSoftBuffer(Byte BoardNo, Byte Port);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_ClearTxSoftBuffer(Byte BoardNo, Byte Port);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_ClearRxSoftBuffer(Byte BoardNo, Byte Port);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_ClearBufferStatus(Byte BoardNo, Byte Port);

        //DPRAM Function
        //  CM200_DPRAMWriteByte
        //  CM200_DPRAMWriteWord
        //  CM200_DPRAMWriteDword
        //  CM200_DPRAMWriteMultiByte
        //  CM200_DPRAMReadByte
        //  CM200_DPRAMReadWord
        //  CM200_DPRAMReadDword
        //  CM200_DPRAMReadMultiByte
        //  CM200_DPRAMMemset
        //  CM200_InstallUserISR
        //  CM200_RemoveUserISR
        //  CM200_DPRAMInttToMCU
        //  CM200_ReadUserInttType
        //  CM200_RunUserProgram
        //  CM200_EndUserProgram
        //  CM200_SendCmd
        //  CM200_ReceiveCmd
        //  CM200_ClearReceiveCmd
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_DPRAMWriteByte(Byte BoardNo, UInt16 Address, Byte Data);
        /// <summary>
        /// Address is a UInt16, so the type allows 0 to 65535. Any narrower limit is not checked in
        /// this class.
        /// </summary>
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_DPRAMWriteWord(Byte BoardNo, UInt16 Address, UInt16 Data);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_DPRAMWriteDword(Byte BoardNo, UInt16 Address, UInt32 Data);
        /// <summary>
        /// DataNum, not the array length, decides how many bytes are taken from DataArray. It must
        /// not exceed DataArray.Length.
        /// </summary>
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_DPRAMWriteMultiByte(Byte BoardNo, UInt16 Address, [In, Out] byte[] DataArray, UInt16 DataNum);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_DPRAMReadByte(Byte BoardNo, UInt16 Address, out Byte Data);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_DPRAMReadWord(Byte BoardNo, UInt16 Address, out UInt16 Data);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_DPRAMReadDword(Byte BoardNo, UInt16 Address, out UInt32 Data);
        /// <summary>
        /// The caller must allocate DataArray with at least DataNum bytes before the call, because
        /// the native side fills the array in place through the pointer.
        /// </summary>
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_DPRAMReadMultiByte(Byte BoardNo, UInt16 Address, [In, Out] byte[] DataArray, UInt16 DataNum);
        /// <summary>
        /// CM200_DPRAMMemset fills DataNum bytes from Address with the single value Data, so no
        /// managed buffer is involved.
        /// </summary>
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_DPRAMMemset(Byte BoardNo, UInt16 Address, Byte Data, UInt16 DataNum);


        //ISR Function
        public delegate void UserISR();
        /// <summary>
        /// The marshaler turns the delegate into an unmanaged function pointer. That pointer stays
        /// valid only while the delegate object is reachable. Hold the delegate in a field from
        /// before this call until after CM200_RemoveUserISR, or the garbage collector may reclaim
        /// it while the native side can still call it.
        /// </summary>
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_InstallUserISR(Byte BoardNo, UserISR callback);
        /// <summary>
        /// Drop the stored UserISR reference only after this call returns, not before.
        /// </summary>
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_RemoveUserISR(Byte BoardNo);

        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_DPRAMInttToMCU(Byte BoardNo, Byte Data);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_ReadUserInttType(Byte BoardNo, out Byte InttType);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_RunUserProgram(Byte BoardNo);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_EndUserProgram(Byte BoardNo);
        /// <summary>
        /// As with the DPRAM writes, DataNum tells the native side how many bytes of DataArray to
        /// use, and it must not exceed the array's size.
        /// </summary>
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_SendCmd(Byte BoardNo, [In, Out] byte[] DataArray, UInt16 DataNum);
        /// <summary>
        /// DataNum is output only. The array's capacity is never passed in, so DataArray must be
        /// sized beforehand for the largest result the caller expects.
        /// </summary>
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_ReceiveCmd(Byte BoardNo, [In, Out] byte[] DataArray, out UInt16 DataNum);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_ClearReceiveCmd(Byte BoardNo);

        //Firmware Update Function //------------------------------------
        //  CM200_Load_Init
        //  CM200_Load_DownloadData
        //  CM200_Load_GetFirmwareInfo
        //  CM200_Load_SetFirmwareInfo
        //  CM200_Load_Reset
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_Load_Init(Byte BoardNo);
        /// <summary>
        /// Both Offset and DataLen are UInt32. Only DataLen describes how much of DataBuf is used,
        /// so it must not exceed DataBuf.Length.
        /// </summary>
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_Load_DownloadData(Byte BoardNo, UInt32 Offset, UInt32 DataLen, [In, Out] byte[] DataBuf);
        /// <summary>
        /// Name is a caller-allocated byte array filled in place, and its size is never passed.
        /// Year is returned as Int16, and the other date and time fields are returned as Byte.
        /// </summary>
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_Load_GetFirmwareInfo(Byte BoardNo, [In, Out] byte[] Name, out Int16 Year, out Byte Month, out Byte Day, out Byte Hour, out Byte Minute, out Byte Second, out UInt32 Size);
        /// <summary>
        /// The arguments mirror CM200_Load_GetFirmwareInfo in order and type, but here they are
        /// passed by value. Values read there can be passed straight back.
        /// </summary>
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_Load_SetFirmwareInfo(Byte BoardNo, [In, Out] byte[] Name, Int16 Year, Byte Month, Byte Day, Byte Hour, Byte Minute, Byte Second, UInt32 Size);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_Load_Reset(Byte BoardNo);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_Load_GetBLFirmwareVer(Byte BoardNo, out UInt16 FWVer);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_Load_IntoDownloadMode(Byte BoardNo);
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_Load_RunProgram(Byte BoardNo);
        /// <summary>
        /// The MCU status is returned as a raw UInt32, and this class does not interpret it.
        /// </summary>
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_Load_GetMCUStatus(Byte BoardNo, out UInt32 Status);

        /// <summary>
        /// The switch setting is written to a single out Byte, and the call returns the same Int16
        /// status type as every other import.
        /// </summary>
        [DllImport("CM200_x86.dll")]
        public extern static Int16 CM200_GetDipSWValue(Byte BoardNo, out Byte Data);
    }
}
