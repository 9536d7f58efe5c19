/*
 * Contract that turns one raw manifest record byte array into a ManifestRecord.
 */
namespace ManifestRecordParsers {
    public interface IManifestRecordParser {
        ManifestRecord GetManifestRecord(byte[] manifestRecordBytes);
    }
}
