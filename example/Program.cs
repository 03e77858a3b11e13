// Finds the boards, opens the first CM200 board, sends on port 0 a frame given as arguments
// (hex ID, then hex data bytes; a default frame when none are given) and receives it on port 1.
// Usage: dotnet run --project example -- [ID [BYTE ...]]
using System;
using System.Linq;
using static CM200_Net.CM200;

uint id = args.Length > 0 ? Convert.ToUInt32(args[0], 16) : 0x123;
byte[] data = args.Length > 0 ? args.Skip(1).Select(b => Convert.ToByte(b, 16)).ToArray() : new byte[] { 0x11, 0x22, 0x33, 0x44 };

Console.WriteLine($"driver version 0x{CM200_GetDllVersion():X4}");
Console.WriteLine($"TotalBoard: code {CM200_TotalBoard(out byte total)}, {total} boards");
Console.WriteLine($"TotalCM200Board: code {CM200_TotalCM200Board(out byte cm200s)}, {cm200s} CM200 boards");
Console.WriteLine($"GetCM200BoardSwitchNo(0): code {CM200_GetCM200BoardSwitchNo(0, out byte board)}, switch {board}");
Console.WriteLine($"ActiveBoard: code {CM200_ActiveBoard(board)}");
for (byte port = 0; port < 2; port++)
{
    Console.WriteLine($"SetCANConfig port {port}: code {CM200_SetCANConfig(board, port, 500000, 75, 0, 0, 0)}");
    Console.WriteLine($"EnableCAN port {port}: code {CM200_EnableCAN(board, port)}");
}
Console.WriteLine($"SendCANMsg port 0: code {CM200_SendCANMsg(board, 0, 0, id, 0, (byte)data.Length, data)}, ID 0x{id:X} data [{BitConverter.ToString(data)}]");

var received = new byte[8];
short code = CM200_ReceiveCANMsg(board, 1, out byte mode, out uint rxId, out byte rtr, out byte len, received, out uint upper, out uint lower);
Console.WriteLine($"ReceiveCANMsg port 1: code {code}, ID 0x{rxId:X} mode {mode} RTR {rtr} data [{BitConverter.ToString(received, 0, len)}] at {((ulong)upper << 32) | lower} us");
Console.WriteLine($"CloseBoard: code {CM200_CloseBoard(board)}");
