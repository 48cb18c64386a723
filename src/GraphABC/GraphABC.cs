namespace GraphABC
{
	/// <summary>
	/// Defines brush style type.
	/// </summary>
	public enum BrushStyleType
	{
		/// <summary>
		/// Solid brush.
		/// </summary>
		bsSolid,
		/// <summary>
		/// Transparent brush.
		/// </summary>
		bsClear,
		/// <summary>
		/// Brush with hatch.
		/// </summary>
		bsHatch,
		/// <summary>
		/// Gradient brush.
		/// </summary>
		bsGradient,
		/// <summary>
		/// No brush style.
		/// </summary>
		bsNone
	};

	/// <summary>
	/// Defines font style type.
	/// </summary>
	public enum FontStyleType
	{
		/// <summary>
		/// Normal font.
		/// </summary>
		fsNormal,
		/// <summary>
		/// Bold font.
		/// </summary>
		fsBold,
		/// <summary>
		/// Italic font.
		/// </summary>
		fsItalic,
		/// <summary>
		/// Italic & Bold font.
		/// </summary>
		fsBoldItalic,
		/// <summary>
		/// Underline font.
		/// </summary>
		fsUnderline,
		/// <summary>
		/// Underline & Bold font.
		/// </summary>
		fsBoldUnderline,
		/// <summary>
		/// Underline & Italic font.
		/// </summary>
		fsItalicUnderline,
		/// <summary>
		/// Underline, Italic & Bold font.
		/// </summary>
		fsBoldItalicUnderline
	};
}
