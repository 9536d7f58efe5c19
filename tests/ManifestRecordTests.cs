/*
 * Tests the manifest record library by building 32-byte records from hex text, passing them
 * through the decider and the parser it picks, and checking each field against the known input.
 * Cases vary only the last two bytes or the two addresses, so the shared fields stay the same and
 * AssertSharedFields can check them in every case.
 */
using System;
using ManifestRecordParsers;
using Xunit;

public class ManifestRecordTests {
    // Header A5C4, dive 0x0102, start 0x11223344, end 0x55667788, 3600 s, max depth 253, word 100
    // at 18, opening and closing addresses, unit 1, temperature 20, then mode and version.
    static byte[] Bytes(string modeVersion, uint opening = 0x1000, uint closing = 0x2000) {
        // The hex makes 32 bytes: offset 0 header, 2 dive number, 4 start, 8 end, 12 dive time, 16
        // max depth, 18 the word 100, 20 opening and 24 closing address (each eight hex digits),
        // 28 unit, 29 temperature 0x14, 30 mode, 31 version.
        return Convert.FromHexString($"A5C40102112233445566778800000E1000FD0064{opening:X8}{closing:X8}0114{modeVersion}");
    }

    static ManifestRecord Read(byte[] bytes) {
        return ManifestRecordParserDecider.Decide(bytes).GetManifestRecord(bytes);
    }

    static ManifestRecord Read(string modeVersion) {
        return Read(Bytes(modeVersion));
    }

    static void AssertSharedFields(ManifestRecord record) {
        Assert.Equal(0x0102u, record.DiveNumber);
        Assert.Equal(0x11223344u, record.StartTime);
        Assert.Equal(0x55667788u, record.EndTime);
        Assert.Equal(3600u, record.DiveTimeInSeconds);
        // The raw word 0x00FD is 253 and reads back as 25.3, so max depth is stored in tenths.
        Assert.Equal(25.3, record.MaxDepth);
        Assert.Equal(0x1000u, record.OpeningRecordAddress);
        Assert.Equal(0x2000u, record.ClosingRecordAddress);
        Assert.Equal(1u, record.UnitSystem);
        Assert.Equal(20u, record.Temperature);
    }

    [Fact]
    public void DecidePicksTheParserByVersionByte() {
        // Only the last byte differs between these three inputs, so that byte alone selects the
        // parser type.
        Assert.IsType<ManifestRecordVersion0Parser>(ManifestRecordParserDecider.Decide(Bytes("0000")));
        Assert.IsType<ManifestRecordVersion1Parser>(ManifestRecordParserDecider.Decide(Bytes("0001")));
        Assert.IsType<ManifestRecordVersion2Parser>(ManifestRecordParserDecider.Decide(Bytes("0002")));
    }

    [Fact]
    public void DecideRefusesNullWrongLengthAndUnknownVersion() {
        Assert.Throws<ArgumentNullException>(() => ManifestRecordParserDecider.Decide(null));
        // Both 31 and 33 bytes are refused, so a record must be exactly 32 bytes long.
        Assert.Throws<ArgumentOutOfRangeException>(() => ManifestRecordParserDecider.Decide(new byte[31]));
        Assert.Throws<ArgumentOutOfRangeException>(() => ManifestRecordParserDecider.Decide(new byte[33]));
        Assert.Throws<NotSupportedException>(() => ManifestRecordParserDecider.Decide(Bytes("0003")));
    }

    // Version 0 has no mode byte, so byte 30 is ignored and Version is set to 0.
    [Theory]
    [InlineData("0500", 0u, 0u)]
    [InlineData("0501", 5u, 1u)]
    public void Versions0And1ReadAverageDepthAndTheirModeAndVersion(string modeVersion, uint mode, uint version) {
        var record = Read(modeVersion);
        AssertSharedFields(record);
        // The word 100 at offset 18 reads as 10.0, in tenths like max depth.
        Assert.Equal(10.0, record.AverageDepth);
        Assert.Equal(mode, record.Mode);
        Assert.Equal(version, record.Version);
    }

    [Fact]
    public void Version2ReadsAutoIncrementInPlaceOfAverageDepth() {
        var record = Read("0502");
        AssertSharedFields(record);
        // In version 2 the same word 100 is read as a plain count, and AverageDepth stays 0.0.
        Assert.Equal(100u, record.AutoIncrementValue);
        Assert.Equal(0.0, record.AverageDepth);
        Assert.Equal(5u, record.Mode);
        Assert.Equal(2u, record.Version);
    }

    [Fact]
    public void MemorySizeMeasuresTheLogOrFallsBackWhenClosingIsNotAbove() {
        // With opening 0x1000 and closing 0x2000 the expected size is 5072. With both at 0x2000,
        // closing is not above opening, and the fixed value 1600000 is expected instead.
        Assert.Equal(5072u, Read("0001").MemorySize);
        Assert.Equal(1600000u, Read(Bytes("0001", 0x2000, 0x2000)).MemorySize);
    }

    [Fact]
    public void DiagnosticAddressOffsetsTheOpeningAddressAndWraps() {
        Assert.Equal(0xB0001000u, Read("0001").GetDiagnosticMemoryAddress());
        // 0x1000 plus 0xB0000000 gives 0xB0001000. 0x50000010 plus 0xB0000000 is 0x100000010,
        // which wraps in 32 bits to 0x10.
        Assert.Equal(0x00000010u, Read(Bytes("0001", 0x50000010)).GetDiagnosticMemoryAddress());
    }

    [Fact]
    public void AddressBoundsClassifyPnfAndDiagnostic() {
        // These pairs pin each bound: PNF holds from 0x80000000 through 0xAFFFFFFF, and diagnostic
        // holds at 0xB0000000 but not at 0x80000000 or 0xC0000000.
        Assert.False(ManifestRecord.IsPnfMemoryAddress(0x7FFFFFFF));
        Assert.True(ManifestRecord.IsPnfMemoryAddress(0x80000000));
        Assert.False(ManifestRecord.IsDiagnosticMemoryAddress(0x80000000));
        Assert.True(ManifestRecord.IsPnfMemoryAddress(0xAFFFFFFF));
        Assert.False(ManifestRecord.IsPnfMemoryAddress(0xB0000000));
        Assert.True(ManifestRecord.IsDiagnosticMemoryAddress(0xB0000000));
        Assert.False(ManifestRecord.IsPnfMemoryAddress(0xC0000000));
        Assert.False(ManifestRecord.IsDiagnosticMemoryAddress(0xC0000000));
    }

    [Fact]
    public void ToStringNamesDiveNumberAndOpeningAddress() {
        // The dive number 0x0102 prints in decimal as 258, while the opening address 0x1000 prints
        // in hex without a prefix as 1000.
        Assert.Equal("diveNumber: 258 - openingRecordAddress: 1000", Read("0001").ToString());
    }
}
