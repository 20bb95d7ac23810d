/*
 * Computes the BSD rotating checksum at 8, 16 and 32 bits: for each byte in
 * data[offset..offset+count) the running sum is rotated right by one bit within that width, then
 * the byte is added with wraparound. A count of zero returns 0.
 */
namespace MitaBex {
  public class ChecksumUtils {
    ///<summary>Calculates 8 bit BSD checksum</summary>
    public static byte BSDChecksum8(byte[] data, int offset, int count) {
      byte C = 0;

      for (int i = 0; i < count; ++i) {
        // Rotate
        C = (byte)((C & 0xFF) >> 1 | (C & 1) << 7);
        // Example over bytes {1, 2}: 0 becomes 1, then 1 rotates to 128 and adding 2 gives 130.
        C = (byte)(C + (data[offset + i]) & 0xFF);
      }

      return C;
    }

    ///<summary>Calculates BSD checksum with 16 bit values</summary>
    public static ushort BSDChecksum16(byte[] data, int offset, int count) {
      ushort C = 0;

      for (int i = 0; i < count; ++i) {
        // Rotate
        C = (ushort)((C & 0xFFFF) >> 1 | (C & 1) << 15);
        C = (ushort)(C + (data[offset + i]) & 0xFFFF);
      }

      return C;
    }

    ///<summary>Calculates BSD checksum with 32 bit values</summary>
    public static uint BSDChecksum32(byte[] data, int offset, int count) {
      uint C = 0;

      for (int i = 0; i < count; ++i) {
        // Rotate
        C = ((C & 0xFFFFFFFF) >> 1 | (C & 1) << 31);
        C = ((C + (data[offset + i]) & 0xFFFFFFFF));
      }

      return C;
    }
  }
}
