/*
 * Packed 19-byte record: four shorts (opcode, length, row, column), three attribute bytes, then a
 * double.
 */
using System.Runtime.InteropServices;

namespace BelleRia.Tools.SmartExcel.Records
{
[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
internal struct NumberCellRecord
{
public short Opcode;
public short Length;
public short Row;
public short Column;
[MarshalAs(UnmanagedType.I1)]
public byte Attribute1;
[MarshalAs(UnmanagedType.I1)]
public byte Attribute2;
[MarshalAs(UnmanagedType.I1)]
public byte Attribute3;
/// <summary>
/// With Pack = 1 this double sits unaligned at byte offset 11.
/// </summary>
public double Value;
}
}
