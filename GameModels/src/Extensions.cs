using System;
using UnityEngine;

/// <summary>
/// Small formatting and comparison helpers shared by the views.
/// </summary>
public static class Extensions
{
	/// <summary>
	/// Minutes and seconds of a countdown, e.g. 95 seconds gives "01:35".
	/// </summary>
	public static string ToString(TimeSpan timeSpan)
	{
		return string.Format("{0:00}:{1:00}", (int)timeSpan.TotalMinutes, timeSpan.Seconds);
	}

	/// <summary>
	/// True when value equals one of the given values.
	/// </summary>
	public static bool MatchOne<T>(this T value, params T[] values)
	{
		return Array.IndexOf(values, value) >= 0;
	}

	/// <summary>
	/// Thousands as "K", e.g. 2500 gives "2.5K"; smaller amounts are shown whole.
	/// </summary>
	public static string GetKNotation(this decimal value)
	{
		if (value >= 1000)
			return (value / 1000).ToString("0.#") + "K";
		return value.ToString("0");
	}

	public static class ColorUtils
	{
		/// <summary>
		/// Colour from 0-255 alpha, red, green and blue.
		/// </summary>
		public static Color FromArgb(int a, int r, int g, int b)
		{
			return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
		}
	}
}
