namespace CoreParserUtilities {
    /// <summary>
    /// Reads big-endian values (most significant byte first) out of raw record bytes. There is no
    /// length check: a short array fails on the indexing.
    /// </summary>
    public static class ParsingUtil {
        public static uint ParseWord(byte[] bytes, uint offset) {
            return (uint)(bytes[offset] << 8 | bytes[offset + 1]);
        }

        public static uint ParseQuad(byte[] bytes, uint offset) {
            return ParseWord(bytes, offset) << 16 | ParseWord(bytes, offset + 2);
        }
    }
}
