/*
 * Converts between .NET dates and times and 16-bit packed date and time words. A date packs as a
 * running day count in which 2000-01-01 becomes 1, built from a month table plus leap-year
 * corrections. A time packs as seconds of the day scaled by 512/675, so a whole day fits in a
 * ushort. The unpack methods reverse these steps, and SPIUnpackDateTime repeats both decoders
 * inline. No state is shared: each call builds its own table.
 */
namespace SPIAPI
{
    using System;

    internal class SPIConvert
    {
        public static ushort SPIPackDate(DateTime date)
        {
            int[] monthFirstDays = new int[] { 1, 0x20, 60, 0x5b, 0x79, 0x98, 0xb6, 0xd5, 0xf4, 0x112, 0x131, 0x14f };
            // Only the last two digits of the year enter the count; the century affects only the
            // final adjustment.
            int year = date.Year % 100;
            int month = date.Month;
            int day = date.Day;
            // 0x16d is 365 per year, plus one day per four years (year >> 2). Example 2001-01-01:
            // 365 + 1 + 0 + 1 = 367, which is returned unchanged.
            int days = (((year * 0x16d) + day) + (year >> 2)) + monthFirstDays[month - 1];
            // In a year whose two digits divide by 4, January and February dates lose one:
            // 2000-01-01 drops from 2 to 1, and 2000-02-29 from 61 to 60.
            if (((year & 3) == 0) && (month < 3))
            {
                days--;
            }
            // Applies past day 60 only when (Year/100) & 3 is nonzero. For 2000 this is 20 & 3 =
            // 0, so nothing changes; for 2100 it is 1, so one day is removed.
            if ((days > 60) && (((date.Year / 100) & 3) != 0))
            {
                days--;
            }
            return (ushort) days;
        }

        public static DateTime SPIUnpackDate(ushort packedDate)
        {
            int[] numArray1 = new int[] { 1, 0x20, 60, 0x5b, 0x79, 0x98, 0xb6, 0xd5, 0xf4, 0x112, 0x131, 0x14f };
            // Shifts to a zero-based count; a packed value of 0 wraps to 65535 through the ushort
            // cast.
            packedDate = (ushort) (packedDate - 1);
            int num1;
            // num2 becomes the year offset from 2000 and num1 the day within it. Example 367: 366
            // splits into 1 and 1, ++ gives 2, the num2 > 0 step gives 1, and subtracting (1 - 1)
            // >> 2 = 0 leaves 2001-01-01.
            int num2 = Math.DivRem((int) packedDate, 0x16d, out num1);
            num1++;
            if (num2 > 0)
            {
                num1--;
            }
            // The steps that follow take back the leap days counted by (num2 - 1) >> 2, borrowing
            // a year when num1 would fall to zero or below.
            if (num1 == 0)
            {
                num1 += 0x16d;
                num2--;
                if (num2 == 0)
                {
                    num1++;
                }
            }
            if (num2 > 0)
            {
                if (num1 <= ((num2 - 1) >> 2))
                {
                    num2--;
                    num1 += 0x16d;
                }
                num1 -= (num2 - 1) >> 2;
            }
            int index = 0;
            int num4 = num1;
            // When the year offset divides by 4, num4 (used only to pick the month) drops by one
            // after day 59, and num1 drops after day 60. Example: packed 61 gives num1 = num4 =
            // 61, which become 60 and 60, so the month index is 2 and the day is 60 - 60 + 1 = 1,
            // March 1; packed 60 gives Feb 29.
            if ((num2 & 3) == 0)
            {
                if (num1 > 0x3b)
                {
                    num4--;
                }
                if (num1 > 60)
                {
                    num1--;
                }
            }
            // Advances to the last month whose table entry num4 reaches; stopping at 11 keeps
            // index + 1 inside the table.
            while (index < 11 && num4 >= numArray1[index + 1])
            {
                index++;
            }
            // The year is always built as 2000 plus the offset.
            return new DateTime(2000 + num2, index + 1, (num1 - numArray1[index]) + 1);
        }

        /// <summary>
        /// Convert TimeSpan in format (HH:mm:ss) to SPI time format
        /// </summary>
        public static ushort SPIPackTime(TimeSpan time)
        {
            // Seconds of the day from Hours, Minutes and Seconds; the Days component is ignored.
            uint seconds = (uint) (((time.Hours * 60) + time.Minutes) * 60) + (uint) time.Seconds;
            // Scales by 512/675 (0x2a3 = 675) with truncation: 00:00:05 gives 2560 / 675 = 3, and
            // 23:59:59 gives 65535, so a full day fits in 16 bits.
            return (ushort) ((seconds << 9) / 0x2a3u);
        }

        /// <summary>
        /// Convert SPI time format to TimeSpan format in (HH:mm:ss)
        /// accuracy - 1 second
        /// </summary>
        public static TimeSpan SPIUnpackTime(ushort packedTime)
        {
            // Example: packed 3 becomes 4, and 4 * 675 >> 9 = 5 seconds, giving back 00:00:05.
            // Math.Min stops 65535 from wrapping to 0 in the cast.
            packedTime = (ushort) Math.Min(packedTime + 1, ushort.MaxValue);
            int seconds = (packedTime * 0x2a3) >> 9;
            int minutes = Math.DivRem(seconds, 60, out seconds);
            // hours stays below 24: the largest input gives 65535 * 675 >> 9 = 86398 seconds,
            // which is 23:59:58.
            int hours = minutes / 60;
            return new TimeSpan(hours, minutes % 60, seconds);
        }

        /// <summary>
        /// Convert SPI Date and time representation to Microsoft DateTime
        /// accuracy = 1 sec
        /// </summary>
        public static DateTime SPIUnpackDateTime(ushort packedDate, ushort packedTime)
        {
            int[] numArray1 = new int[] { 1, 0x20, 60, 0x5b, 0x79, 0x98, 0xb6, 0xd5, 0xf4, 0x112, 0x131, 0x14f };
            packedDate = (ushort) (packedDate - 1);
            int num1;
            int num2 = Math.DivRem((int) packedDate, 0x16d, out num1);
            num1++;
            if (num2 > 0)
            {
                num1--;
            }
            if (num1 == 0)
            {
                num1 += 0x16d;
                num2--;
                if (num2 == 0)
                {
                    num1++;
                }
            }
            if (num2 > 0)
            {
                if (num1 <= ((num2 - 1) >> 2))
                {
                    num2--;
                    num1 += 0x16d;
                }
                num1 -= (num2 - 1) >> 2;
            }
            int index = 0;
            int num4 = num1;
            if ((num2 & 3) == 0)
            {
                if (num1 > 0x3b)
                {
                    num4--;
                }
                if (num1 > 60)
                {
                    num1--;
                }
            }
            while (index < 11 && num4 >= numArray1[index + 1])
            {
                index++;
            }
            packedTime = (ushort) Math.Min(packedTime + 1, ushort.MaxValue);
            int seconds = (packedTime * 0x2a3) >> 9;
            int minutes = Math.DivRem(seconds, 60, out seconds);
            int hours = minutes / 60;
            // Year, month and day come from the date steps, and hours, minutes and seconds from
            // the time steps; hours never exceed 23.
            return new DateTime(2000 + num2, index + 1, (num1 - numArray1[index]) + 1, hours, minutes % 60, seconds);
        }
    }
}
