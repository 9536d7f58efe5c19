/*
 * Splits the file named on the command line into pieces of
 * ManifestRecord.MANIFEST_RECORD_SIZE_BYTES. ManifestRecordParserDecider picks a parser for each
 * piece, and the program prints the parsed fields, the header state and the address
 * classifications. Each piece is handled in its own try, so a failing piece prints the exception
 * message and the loop goes on at the next offset.
 */
using System;
using System.IO;
using CoreParserUtilities;
using ManifestRecordParsers;

// Reads FILE as consecutive 32-byte manifest records and prints what the library makes of each.
if (args.Length < 1) {
    Console.WriteLine("usage: dotnet run --project example -- FILE");
    // Exit code 1 means the file argument is missing; a completed run returns 0 at the end.
    return 1;
}
var bytes = File.ReadAllBytes(args[0]);
for (var offset = 0; offset < bytes.Length; offset += ManifestRecord.MANIFEST_RECORD_SIZE_BYTES) {
    // The end is clamped to the file length. When the length is not a multiple of the record size,
    // the final piece is shorter and goes to the decider as is, and whatever it throws is printed
    // by the catch.
    var piece = bytes[offset..Math.Min(offset + ManifestRecord.MANIFEST_RECORD_SIZE_BYTES, bytes.Length)];
    Console.Write("offset " + offset + ": ");
    try {
        var record = ManifestRecordParserDecider.Decide(piece).GetManifestRecord(piece);
        // Reads the first two bytes big-endian and compares them with the two header constants;
        // any other value is reported as neither.
        var header = ParsingUtil.ParseWord(piece, 0);
        var state = header == ManifestRecord.VALID_DIVE ? "valid" : header == ManifestRecord.DELETED_DIVE ? "deleted" : "neither valid nor deleted";
        Console.WriteLine(record + " (" + state + ")");
        Console.WriteLine("  Version " + record.Version + ", Mode " + record.Mode + ", StartTime " + record.StartTime + ", EndTime " + record.EndTime
            + ", DiveTimeInSeconds " + record.DiveTimeInSeconds + ", MaxDepth " + record.MaxDepth + ", AverageDepth " + record.AverageDepth
            + ", AutoIncrementValue " + record.AutoIncrementValue + ", UnitSystem " + record.UnitSystem + ", Temperature " + record.Temperature);
        Console.WriteLine("  ClosingRecordAddress " + record.ClosingRecordAddress.ToString("X") + ", MemorySize " + record.MemorySize
            + ", diagnostic address " + record.GetDiagnosticMemoryAddress().ToString("X")
            + ", opening address PNF: " + ManifestRecord.IsPnfMemoryAddress(record.OpeningRecordAddress)
            + ", diagnostic: " + ManifestRecord.IsDiagnosticMemoryAddress(record.OpeningRecordAddress));
    } catch (Exception e) {
        Console.WriteLine(e.Message);
    }
}
return 0;
