/*
 * Shifts each character of a string by the difference between a fixed key and the upper-cased user
 * and machine names, appending a three-character marker that sets scrambled text apart from plain.
 * Text already in the requested state is returned unchanged, and null or empty input gives an
 * empty string.
 */
using System;

namespace CalroVex.Utils
{
	public static class UserLevelsScrambler
	{
		private static string DoScramble(string source, bool scramble)
		{
			if (string.IsNullOrEmpty(source))
				return string.Empty;

			string stall = "aciosretweisudrgasdhfteksihdrss";
			// The key is doubled, and the name string padded with copies of it, until both are at
			// least as long as the source.
			while (stall.Length < source.Length)
				stall = stall + stall;

			string ioString = (Environment.UserName + Environment.MachineName).ToUpper();
			while (ioString.Length < source.Length)
				ioString = ioString + stall;

			bool isScrambled = source.EndsWith("!~%", StringComparison.Ordinal);
			if (scramble && isScrambled)
				return source;
			else if (!scramble && !isScrambled)
				return source;
			else
			{
				string workStr = "";
				if (!scramble)
				{
					for (int i = 0; i < source.Length - 3; i++)
					{
						int chunk = source[i];
						if (chunk > 61440)
							chunk -= 65535;
						workStr = workStr +
							          Convert.ToChar(chunk - stall[i] + ioString[i]);
					}
				}
				else
				{
					for (int i = 0; i < source.Length; i++)
					{
						// Example: key 97, name 66, source 120 gives 151; descrambling computes
						// 151 - 97 + 66 = 120, but only with the same user and machine names.
						int chunk = stall[i] - ioString[i] + source[i];
						if (chunk < 0)
							chunk += 65535;
						workStr = workStr + Convert.ToChar(chunk);
					}
					workStr = workStr + "!~%";
				}
				return workStr;
			}
		}

		public static string Scramble(string source)
		{
			return DoScramble(source, true);
		}


		public static string DeScramble(string source)
		{
			return DoScramble(source, false);
		}
	}
}
