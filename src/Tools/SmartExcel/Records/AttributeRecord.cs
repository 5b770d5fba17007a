/*
 * Describes a packed 9-byte record with no padding: opcode, length and value as shorts, then three
 * single-byte fields.
 */
using System;
using System.Runtime.InteropServices;

namespace BelleRia.Tools.SmartExcel.Records
{
[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
internal struct AttributeRecord
{
public short Opcode;
public short Length;
public short Value;
[MarshalAs(UnmanagedType.I1)]
public byte Flags;
[MarshalAs(UnmanagedType.I1)]
public byte Attribute1;
[MarshalAs(UnmanagedType.I1)]
public byte Attribute2;
}
}
