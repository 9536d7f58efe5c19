/*
 * Decodes a version 1 manifest record into a ManifestRecord using the version 0 layout plus two
 * trailing bytes: Mode from byte 30 and Version from byte 31. When
 * ManifestRecordParserDecider.Decide chose this parser, byte 31 is 1, so Version comes out as 1.
 */
using System;
using CoreParserUtilities;

namespace ManifestRecordParsers {
    public class ManifestRecordVersion1Parser : IManifestRecordParser {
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
        /// <summary>
        /// Mode and version are single bytes that fill the last two of the 32 bytes, after unit
        /// system at 28 and temperature at 29.
        /// </summary>
        public const uint MANIFEST_MODE_OFFSET = 30;
        public const uint MANIFEST_VERSION_OFFSET = 31;
        public const uint BLOCK_DIVE_SAMPLE = 10;

        public ManifestRecord GetManifestRecord(byte[] manifestRecordBytes) {
            // Only null is rejected here; the record length is not checked in this method, and
            // Decide enforces 32 bytes before choosing this parser.
            if (manifestRecordBytes == null) {
                throw new ArgumentNullException("manifestRecordBytes", "manifestRecordBytes bytes are null. they shouldn't be.");
            }

            // Max and average depth are stored in tenths and divided by 10 as doubles, so a raw
            // 120 becomes 12.0.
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
                Mode = manifestRecordBytes[MANIFEST_MODE_OFFSET],
                Version = manifestRecordBytes[MANIFEST_VERSION_OFFSET]
            };
        }
    }
}
