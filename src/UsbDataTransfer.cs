namespace WPFPriviRel
{
	using System;

	internal class UsbDataTransfer
	{
		/// <summary>
		/// Finds the first FF FF header, takes the byte after it as length N, and returns N bytes
		/// starting at that length byte. Returns empty when there is no header, the frame is too
		/// short, or the checksum fails. A header in the last two bytes has no length byte and is
		/// not looked at.
		/// </summary>
		public static byte[] USBToData(byte[] data)
		{
			byte[] buffer = new byte[0];
			for (int i = 1; i < data.Length - 1; i++)
			{
				if ((data[i] == 0xff) && (data[i - 1] == 0xff))
				{
					int num = data[i + 1];
					if ((i + 1 + num) < data.Length)
					{
						buffer = new byte[num];
						Array.Copy(data, i + 1, buffer, 0, num);
						// The checksum byte follows the N copied bytes, e.g. FF FF 02 07 09:
						// buffer {02,07}, sum 09.
						bool flag = checkSum(buffer, data[(i + num) + 1]);
						if (!flag)
						{
							buffer = new byte[0];
						}
					}
					break;
				}
			}
			return buffer;
		}

		/// <summary>
		/// Frame is report byte 0, FF FF, the data, then the checksum. The caller's data[0] must
		/// already hold the length.
		/// </summary>
		public static byte[] DataToUSB(byte[] data)
		{
			byte[] buffer = new byte[data.Length + 4];
			buffer[0] = 0;
			buffer[1] = 0xff;
			buffer[2] = 0xff;
			for (int i = 0; i < data.Length; i++)
			{
				buffer[i + 3] = data[i];
			}
			buffer[buffer.Length - 1] = getSum(data);
			return buffer;
		}

		private static byte getSum(byte[] data)
		{
			long num = 0L;
			for (int i = 0; i < data.Length; i++)
			{
				num += data[i];
			}
			// Sum modulo 256, e.g. {2,7} gives 9.
			byte num2 = (byte) (num % 0x100L);
			return num2;
		}

		public static bool checkSum(byte[] data, byte sum)
		{
			long num = 0L;
			for (int i = 0; i < data.Length; i++)
			{
				num += data[i];
			}
			byte num2 = (byte) (num % 0x100L);
			if (num2 == sum)
			{
				return true;
			}
			return false;
		}
	}
}
