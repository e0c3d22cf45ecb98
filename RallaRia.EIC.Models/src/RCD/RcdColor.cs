/*
 * Holds one immutable color entry: an index byte, a System.Drawing color, a flag for use as a
 * background map color, and a description.
 */
using System.Drawing;

namespace RallaRia.EIC.Models.RCD
{
	public sealed class RcdColor
	{
		private readonly byte _colorIndex;
		private readonly Color _color;
		private readonly bool _isValidBackgroundMapColor;
		private readonly string _description;

		/// <summary>
		/// Internal, so only this assembly can create entries; every field is readonly and is set
		/// once here.
		/// </summary>
		internal RcdColor(byte colorIndex, Color color, bool isValidBackgroundMapColor, string description)
		{
			_colorIndex = colorIndex;
			_color = color;
			_isValidBackgroundMapColor = isValidBackgroundMapColor;
			_description = description;
		}

		public byte ColorIndex { get { return _colorIndex; } }
		public Color Color { get { return _color; } }
		public bool IsValidBackgroundMapColor { get { return _isValidBackgroundMapColor; } }
		public string Description { get { return _description; } }
	}
}
