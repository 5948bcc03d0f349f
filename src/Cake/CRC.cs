using System;
using System.Security.Cryptography;

namespace Cake
{
	/// <summary>
	/// CRC計算クラス: computes CRC-16 (ARC: polynomial 0x8005, reflected, init 0) and CRC-32
	/// (IEEE 802.3: polynomial 0x04C11DB7, reflected, init and final xor 0xFFFFFFFF) in one pass.
	/// ComputeHash returns the CRC-32 as 4 big-endian bytes; the sums are read afterwards.
	/// </summary>
	public class CRC : HashAlgorithm
	{
		private static readonly ushort[] table16 = MakeTable16();
		private static readonly uint[] table32 = MakeTable32();

		private ushort crc16;
		private uint crc32;

		public CRC()
		{
			HashSizeValue = 32;
			Initialize();
		}

		/// <summary>
		/// CRC-16 of the data last hashed.
		/// </summary>
		public ushort CRC16Sum { get; private set; }

		/// <summary>
		/// CRC-32 of the data last hashed.
		/// </summary>
		public uint CRC32Sum { get; private set; }

		public override void Initialize()
		{
			crc16 = 0;
			crc32 = 0xFFFFFFFF;
		}

		protected override void HashCore(byte[] array, int ibStart, int cbSize)
		{
			for (int i = ibStart; i < ibStart + cbSize; i++)
			{
				crc16 = (ushort)((crc16 >> 8) ^ table16[(crc16 ^ array[i]) & 0xFF]);
				crc32 = (crc32 >> 8) ^ table32[(crc32 ^ array[i]) & 0xFF];
			}
		}

		protected override byte[] HashFinal()
		{
			CRC16Sum = crc16;
			CRC32Sum = ~crc32;
			byte[] hash = BitConverter.GetBytes(CRC32Sum);
			if (BitConverter.IsLittleEndian)
			{
				Array.Reverse(hash);
			}
			return hash;
		}

		private static ushort[] MakeTable16()
		{
			var table = new ushort[256];
			for (int n = 0; n < 256; n++)
			{
				ushort c = (ushort)n;
				for (int k = 0; k < 8; k++)
				{
					c = (c & 1) != 0 ? (ushort)((c >> 1) ^ 0xA001) : (ushort)(c >> 1);
				}
				table[n] = c;
			}
			return table;
		}

		private static uint[] MakeTable32()
		{
			var table = new uint[256];
			for (uint n = 0; n < 256; n++)
			{
				uint c = n;
				for (int k = 0; k < 8; k++)
				{
					c = (c & 1) != 0 ? (c >> 1) ^ 0xEDB88320 : c >> 1;
				}
				table[n] = c;
			}
			return table;
		}
	}
}
