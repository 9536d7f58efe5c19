/*
 * Checks that a manifest record is non-null and exactly 32 bytes, then picks the parser that
 * matches the version byte at index 31. Versions 0, 1 and 2 are known, and any other value throws
 * NotSupportedException.
 */
using System;

namespace ManifestRecordParsers {
    public class ManifestRecordParserDecider {
        public static IManifestRecordParser Decide(byte[] manifest) {
            if (manifest == null) {
                throw new ArgumentNullException("Manifest may not be null. ( but it was :( )");
            }
            if (manifest.Length != ManifestRecord.MANIFEST_RECORD_SIZE_BYTES) {
                throw new ArgumentOutOfRangeException("Expected " + ManifestRecord.MANIFEST_RECORD_SIZE_BYTES + " bytes. Size was " + manifest.Length);
            }
            // Index 31 is in range here because the length check above passed.
            switch (manifest[ManifestRecord.MANIFEST_VERSION_OFFSET]) {
                case 0:
                    return new ManifestRecordVersion0Parser();
                case 1:
                    return new ManifestRecordVersion1Parser();
                case 2:
                    return new ManifestRecordVersion2Parser();
                default:
                    throw new NotSupportedException("This manifest version is not yet supported");
            }
        }
    }
}
