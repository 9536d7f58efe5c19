/*
 * Decodes a version 2 manifest record into a ManifestRecord. The layout matches version 1 except
 * that the word at offset 18 is read as AutoIncrementValue instead of AverageDepth, so
 * AverageDepth keeps its default of 0.0 in the result. Version is copied from byte 31, which is 2
 * when ManifestRecordParserDecider.Decide chose this parser.
 */
using System;
using CoreParserUtilities;

namespace ManifestRecordParsers {
    public class ManifestRecordVersion2Parser : IManifestRecordParser {
        public const uint MANIFEST_DIVE_NUMBER_OFFSET = 2;
        public const uint MANIFEST_START_TIME_OFFSET = 4;
        public const uint MANIFEST_END_TIME_OFFSET = 8;
        public const uint MANIFEST_DIVE_TIME_OFFSET = 12;
        public const uint MANIFEST_MAX_DEPTH_OFFSET = 16;
        /// <summary>
        /// This is the same offset that versions 0 and 1 use for average depth; here the raw word
        /// is kept without scaling.
        /// </summary>
        public const uint MANIFEST_AUTO_INC_VALUE_OFFSET = 18;
        public const uint MANIFEST_OPENING_RECORD_ADDRESS_OFFSET = 20;
        public const uint MANIFEST_CLOSING_RECORD_ADDRESS_OFFSET = 24;
        public const uint MANIFEST_UNIT_SYSTEM_OFFSET = 28;
        public const uint MANIFEST_TEMPERATURE_OFFSET = 29;
        public const uint MANIFEST_MODE_OFFSET = 30;
        public const uint MANIFEST_VERSION_OFFSET = 31;
        public const uint BLOCK_DIVE_SAMPLE = 10;

        public ManifestRecord GetManifestRecord(byte[] manifestRecordBytes) {
            // Only null is rejected here; record length is left to the caller, and Decide enforces
            // it as 32 bytes.
            if (manifestRecordBytes == null) {
                throw new ArgumentNullException("manifestRecordBytes", "manifestRecordBytes bytes are null. they shouldn't be.");
            }

            // MaxDepth is still scaled from tenths, so a raw 250 gives 25.0, while
            // AutoIncrementValue stays the unscaled word.
            return new ManifestRecord {
                DiveNumber = ParsingUtil.ParseWord(manifestRecordBytes, MANIFEST_DIVE_NUMBER_OFFSET),
                StartTime = ParsingUtil.ParseQuad(manifestRecordBytes, MANIFEST_START_TIME_OFFSET),
                EndTime = ParsingUtil.ParseQuad(manifestRecordBytes, MANIFEST_END_TIME_OFFSET),
                DiveTimeInSeconds = ParsingUtil.ParseQuad(manifestRecordBytes, MANIFEST_DIVE_TIME_OFFSET),
                MaxDepth = (double)ParsingUtil.ParseWord(manifestRecordBytes, MANIFEST_MAX_DEPTH_OFFSET) / 10,
                AutoIncrementValue = ParsingUtil.ParseWord(manifestRecordBytes, MANIFEST_AUTO_INC_VALUE_OFFSET),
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
