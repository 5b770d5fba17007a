/*
 * Numbers Opcode 0 and Length 1, the order in which each record struct begins.
 */
namespace BelleRia.Tools.SmartExcel.Records
{
internal enum RecordHeaderField
{
Opcode = 0,
Length = 1,
}
}
