using System.Runtime.CompilerServices;

namespace HardwareQuery
{
    /// <summary>
    /// CRC-64 with the ECMA-182 polynomial, most significant bit first, no final XOR; crc is the
    /// starting value (0 for a fresh sum).
    /// </summary>
    class CRC64CPP
    {
        private static readonly ulong[] Table = MakeTable();

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ulong[] MakeTable()
        {
            ulong[] table = new ulong[256];
            for (int i = 0; i < 256; i++)
            {
                ulong value = (ulong)i << 56;
                for (int bit = 0; bit < 8; bit++)
                {
                    value = (value & 0x8000000000000000UL) != 0 ? (value << 1) ^ 0x42F0E1EBA9EA3693UL : value << 1;
                }
                table[i] = value;
            }
            return table;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ulong Compute(ulong crc, byte[] data)
        {
            foreach (byte b in data)
            {
                crc = Table[(byte)(crc >> 56) ^ b] ^ (crc << 8);
            }
            return crc;
        }
    }
}
