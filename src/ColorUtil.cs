using System;
using System.Globalization;
using UnityEngine;

public class ColorUtil {
	
	public ColorUtil ()
	{ 
	}
	
	//преобразует цвет в строку
	public static string colorToHex(Color32 color) {
		// Alpha is dropped: (255,128,0) gives "FF8000".
		return color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
	}
	
	//преобразует строку в цвет
	public static Color hexToColor(string hex) {
		hex = hex.Replace ("0x", "");//в C# эквивалент 0x00FFFFFF
		hex = hex.Replace ("#", "");//в HTML-формате это FFFFFF
		byte a = 255;//по умолчанию альфа-канал будет выставлен в максимально видимый
		// Needs at least six hex digits, or this throws. Eight digits add alpha; with seven the
		// last is ignored.
		byte r = byte.Parse(hex.Substring(0,2), NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2,2), NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4,2), NumberStyles.HexNumber);
		if (hex.Length == 8)
			a = byte.Parse(hex.Substring(6,2), NumberStyles.HexNumber);
		return new Color32(r,g,b,a);
	}
}
