/*
 * Packed 12-byte record with no padding: a short opcode and length, then a double value.
 */
using System.Runtime.InteropServices;

namespace BelleRia.Tools.SmartExcel.Records
{
[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
internal struct DoubleValueRecord
{
public short Opcode;
public short Length;
public double Value;
}
}
