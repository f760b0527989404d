using System;
using LordeNo.Contracts.Common;
using LordeNo.DataSource.Common.Generated;

namespace LordeNo.DataSource.ArmFluxus
{
	/// <summary>
	/// The 32-bit time stamp of a logged point: seconds (bits 0-5), minutes (6-11), hours (12-16),
	/// day (17-21), month (22-25) and a flag (bit 31: trigger point, or unique sample time). The
	/// year is not stored: it starts at the given year and counts up whenever the month goes back
	/// (a series running over new year).
	/// </summary>
	internal class DataSeriesTimePacker
	{
		private const uint FlagBit = 0x80000000;
		private int m_Year;
		private int m_LastMonth;

		public DataSeriesTimePacker(DeviceFirmwareVersion firmwareVersion, int year)
		{
			m_Year = year;
		}

		public uint PackTime(DateTime time, bool flag)
		{
			uint packed = (uint)time.Second | (uint)time.Minute << 6 | (uint)time.Hour << 12 | (uint)time.Day << 17 | (uint)time.Month << 22;
			return flag ? packed | FlagBit : packed;
		}

		public void InitializeFromTimeOfFirstPoint(uint packedTime)
		{
			m_LastMonth = GetMonth(packedTime);
		}

		public DateTime UnpackTime(uint packedTime, out bool flag)
		{
			flag = (packedTime & FlagBit) != 0;
			int month = GetMonth(packedTime);
			if (month < m_LastMonth)
				m_Year++;
			m_LastMonth = month;
			return new DateTime(m_Year, Math.Max(month, 1), Math.Max((int)(packedTime >> 17) & 0x1F, 1),
				(int)(packedTime >> 12) & 0x1F, (int)(packedTime >> 6) & 0x3F, (int)packedTime & 0x3F);
		}

		private static int GetMonth(uint packedTime)
		{
			return (int)(packedTime >> 22) & 0xF;
		}
	}

	/// <summary>
	/// Logger columns that are single bits of the channel info bits column (ChannelInfoBits), with
	/// their masks. They are shown as columns of their own but not stored as such.
	/// </summary>
	internal static class DataSeriesConstants
	{
		public static readonly System.Collections.Generic.Dictionary<ELoggerCol, uint> LoggerColBits =
			new System.Collections.Generic.Dictionary<ELoggerCol, uint>
			{
				{ ELoggerCol.isR1, 1u << 0 },
				{ ELoggerCol.isR2, 1u << 1 },
				{ ELoggerCol.isR3, 1u << 2 },
				{ ELoggerCol.isR4, 1u << 3 },
				{ ELoggerCol.isNoiseTrek, 1u << 4 },
				{ ELoggerCol.isGainToFail, 1u << 5 },
				{ ELoggerCol.isVPfadOverflow, 1u << 6 },
				{ ELoggerCol.isLowCutted, 1u << 7 },
				{ ELoggerCol.isPicDetected, 1u << 8 },
				{ ELoggerCol.isFastFood, 1u << 9 },
				{ ELoggerCol.isTransTempVialoted, 1u << 10 },
			};
	}
}
