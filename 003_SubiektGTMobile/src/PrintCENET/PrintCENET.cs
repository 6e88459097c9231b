namespace PrintCENET
{
	/// <summary>The border and background fill style.</summary>
	public enum FillStyle
	{
		/// <summary>Do not fill background.</summary>
		Transparent,
		/// <summary>Paint background.</summary>
		Opaque
	}
	/// <summary>Measurement units.</summary>
	/// <remarks>
	/// <para>All measurements are specified relative to the container's left and top edges.</para>
	/// <para>Font size is always specified in points, regardless of this units type.</para>
	/// </remarks>
	public enum MeasureUnit
	{
		/// <summary>Pixels</summary>
		kPixels,
		/// <summary>Inches</summary>
		kInches,
		/// <summary>Millimeters</summary>
		kMillimeters,
		/// <summary>Centimeters</summary>
		kCentimeters,
		/// <summary>Point (1 poit = 1/72 inch)</summary>
		kPoints
	}
	/// <summary>The horizontal text alignment.</summary>
	public enum TextHorAlign
	{
		/// <summary>Left aligned</summary>
		hLeft,
		/// <summary>Right aligned</summary>
		hRight,
		/// <summary>Centered</summary>
		hCenter
	}
	/// <summary>The vertical text alignment.</summary>
	public enum TextVertAlign
	{
		/// <summary>Top aligned</summary>
		vTop,
		/// <summary>Bottom aligned</summary>
		vBottom,
		/// <summary>Centered</summary>
		vCenter
	}
}
