/*
 * Holds the decoded fields of one 32-byte manifest record, which the version parsers fill in
 * through object initializers, plus address constants and helpers. MemorySize and
 * GetDiagnosticMemoryAddress read only OpeningRecordAddress and ClosingRecordAddress, so those
 * must be set first.
 */
namespace ManifestRecordParsers {
    /// <summary>
    /// Represents an abstract construct of a diverecord object.
    /// </summary>
    public class ManifestRecord {
        public const uint VALID_DIVE = 0xa5c4;
        public const uint DELETED_DIVE = 0x5a23;
        public const uint PETREL_MANIFEST_LOCATION = 0xE0000000;
        public const uint LOG_START_ADDRESS_PREDATOR = 0xDD000000;
        public const uint LOG_START_ADDRESS_PETREL = 0xC0000000;
        public const uint LOG_START_ADDRESS_PNF = 0x90000000;
        public const uint LOG_START_ADDRESS_PNF_WITH_FINALLOG = 0x80000000;
        public const uint LOG_DIAGNOSTIC_START_ADDRESS = 0xB0000000;
        /// <summary>
        /// ManifestRecordParserDecider.Decide rejects any array whose length differs from this.
        /// </summary>
        public const int MANIFEST_RECORD_SIZE_BYTES = 32;
        private const int CLOSING_RECORD_SIZE = 32;
        private const int FINAL_LOG_RECORD_SIZE = 128;
        public const uint LOG_FORMAT = 10;
        /// <summary>
        /// Byte index that Decide reads to choose the parser; the version 1 and 2 parsers also copy
        /// this byte into Version.
        /// </summary>
        public const int MANIFEST_VERSION_OFFSET = 31;

        public uint AutoIncrementValue { get; set; }

        public uint Mode { get; set; }

        public uint Temperature { get; set; }

        public uint Version { get; set; }

        public uint DiveNumber { get; set; }

        public uint StartTime { get; set; }

        public uint EndTime { get; set; }

        public uint DiveTimeInSeconds { get; set; }

        public double MaxDepth { get; set; }

        public double AverageDepth { get; set; }

        public uint OpeningRecordAddress { get; set; }

        public uint ClosingRecordAddress { get; set; }

        public uint UnitSystem { get; set; }

        public uint ComputerSerial { get; set; }
        public byte[] RawBytes { get; set; }
        private uint memorySize;
        private string unitType;
        public uint MemorySize {
            get {
                // When the addresses are equal or reversed, the span can't be measured, so a fixed
                // 1600000 is returned; this also keeps the unsigned subtraction below from
                // wrapping.
                if (OpeningRecordAddress >= ClosingRecordAddress) {
                    return 1600000;
                } else {
                    // Example: opening 0x1000 and closing 0x2000 give 4096 + 256 + 128 = 4480,
                    // then ecc is 4480 / 8 = 560 by integer division, for a total of 4480 + 560 +
                    // 32 = 5072.
                    var sampleSize = ClosingRecordAddress - OpeningRecordAddress + 256 + FINAL_LOG_RECORD_SIZE;
                    var ecc = sampleSize / 8;
                    return sampleSize + ecc + CLOSING_RECORD_SIZE;
                }
            }
        }

        public string FileLocation {
            get;
            set;
        }

        public override string ToString() {
            return "diveNumber: " + DiveNumber.ToString() + " - openingRecordAddress: " + OpeningRecordAddress.ToString("X");
        }

        public uint GetDiagnosticMemoryAddress() {
            // Offsets the opening address into the diagnostic region, so an opening of 0x1200
            // gives 0xB0001200.
            return LOG_DIAGNOSTIC_START_ADDRESS + OpeningRecordAddress;
        }

        /// <summary>
        /// The range is half-open, from 0x80000000 up to but not including the diagnostic start.
        /// </summary>
        public static bool IsPnfMemoryAddress(uint address) {
            // Both PNF log starts, 0x80000000 and 0x90000000, fall inside this range.
            return address >= LOG_START_ADDRESS_PNF_WITH_FINALLOG && address < LOG_DIAGNOSTIC_START_ADDRESS;
        }

        /// <summary>
        /// The range is half-open, from 0xB0000000 up to but not including the Petrel log start.
        /// </summary>
        public static bool IsDiagnosticMemoryAddress(uint address) {
            // 0xC0000000 itself returns false, as do the Predator and manifest locations above it.
            return address >= LOG_DIAGNOSTIC_START_ADDRESS && address < LOG_START_ADDRESS_PETREL;
        }
    }
}
