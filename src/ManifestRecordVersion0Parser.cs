/*
 * Decodes a version 0 manifest record by reading each field at a fixed offset into a new
 * ManifestRecord. Bytes 30 and 31 are not read, so Mode keeps its default of 0 and Version is set
 * to 0 directly.
 */
using System;
using CoreParserUtilities;

namespace ManifestRecordParsers {
    public class ManifestRecordVersion0Parser : IManifestRecordParser {
        /// <summary>
        /// Offsets read with ParseWord are two bytes apart and those read with ParseQuad are four
        /// apart. Unit system and temperature are single bytes at 28 and 29.
        /// </summary>
        public const uint MANIFEST_DIVE_NUMBER_OFFSET = 2;
        public const uint MANIFEST_START_TIME_OFFSET = 4;
        public const uint MANIFEST_END_TIME_OFFSET = 8;
        public const uint MANIFEST_DIVE_TIME_OFFSET = 12;
        public const uint MANIFEST_MAX_DEPTH_OFFSET = 16;
        public const uint MANIFEST_AVERAGE_DEPTH_OFFSET = 18;
        public const uint MANIFEST_OPENING_RECORD_ADDRESS_OFFSET = 20;
        public const uint MANIFEST_CLOSING_RECORD_ADDRESS_OFFSET = 24;
        public const uint MANIFEST_UNIT_SYSTEM_OFFSET = 28;
        public const uint MANIFEST_TEMPERATURE_OFFSET = 29;
        public const uint BLOCK_DIVE_SAMPLE = 10;

        public ManifestRecord GetManifestRecord(byte[] manifestRecordBytes) {
            // Only null is checked here; ManifestRecordParserDecider.Decide checks the 32-byte
            // length before it chooses this parser.
            if (manifestRecordBytes == null) {
                throw new ArgumentNullException("manifestRecordBytes", "manifestRecordBytes bytes are null. they shouldn't be.");
            }

            // Depths are cast to double before dividing by 10 so the tenth is kept: a raw 345
            // gives 34.5, where integer division would give 34.
            return new ManifestRecord {
                DiveNumber = ParsingUtil.ParseWord(manifestRecordBytes, MANIFEST_DIVE_NUMBER_OFFSET),
                StartTime = ParsingUtil.ParseQuad(manifestRecordBytes, MANIFEST_START_TIME_OFFSET),
                EndTime = ParsingUtil.ParseQuad(manifestRecordBytes, MANIFEST_END_TIME_OFFSET),
                DiveTimeInSeconds = ParsingUtil.ParseQuad(manifestRecordBytes, MANIFEST_DIVE_TIME_OFFSET),
                MaxDepth = (double)ParsingUtil.ParseWord(manifestRecordBytes, MANIFEST_MAX_DEPTH_OFFSET) / 10,
                AverageDepth = (double)ParsingUtil.ParseWord(manifestRecordBytes, MANIFEST_AVERAGE_DEPTH_OFFSET) / 10,
                OpeningRecordAddress = ParsingUtil.ParseQuad(manifestRecordBytes, MANIFEST_OPENING_RECORD_ADDRESS_OFFSET),
                ClosingRecordAddress = ParsingUtil.ParseQuad(manifestRecordBytes, MANIFEST_CLOSING_RECORD_ADDRESS_OFFSET),
                UnitSystem = manifestRecordBytes[MANIFEST_UNIT_SYSTEM_OFFSET],
                Temperature = manifestRecordBytes[MANIFEST_TEMPERATURE_OFFSET],
                Version = 0
            };
        }
    }
}
