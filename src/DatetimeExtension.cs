/*
 * Formats a DateTime as 14 digits with no separators: a four-digit year, then zero-padded
 * two-digit month, day, 24-hour hour, minute and second.
 */
using System;
using UnityEngine;

static public class DatetimeExtension
{
	static public string NowString(this System.DateTime date)
	{
		return string.Format("{0:0000}{1:00}{2:00}{3:00}{4:00}{5:00}",
							 date.Year,
							 date.Month,
							 date.Day,
							 date.Hour,
							 date.Minute,
							 date.Second);
	}
}
