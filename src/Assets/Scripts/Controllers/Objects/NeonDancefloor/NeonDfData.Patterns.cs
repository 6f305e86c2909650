/*
 * Holds fixed grids of NeonDfBox.LightEn values: letter, digit and sign glyphs drawn in White on
 * None, single 7x7 frames, and lists of 7x7 frames that step through a sequence of colours. Every
 * array here has 7 in its first dimension. The outer braces of an initializer give the rows and
 * the inner braces the columns, so GetLength(0) is always 7 while GetLength(1) runs from 1 (Space)
 * to 14 (PanoramaTest). Nothing in this file reads or changes the data. All fields are public
 * static and not readonly, so the lists and arrays are shared by reference, and a write through
 * any field is seen by every later reader. Static initializers run in textual order, but no field
 * refers to another, so reordering them changes nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Controllers.Objects.NeonDancefloor
{
	public partial class NeonDfData
    {
		/// <summary>
		/// A list holding one 7x7 frame made with new LightEn[7,7] and no initializer, so all 49
		/// cells hold default(LightEn), the enum's zero value, whichever member that is. It has the
		/// same type as Alpha1, Alpha2 and the Anim lists, so it fits any slot typed for a frame
		/// list. It gives Count == 1 and a frame with GetLength(0) == GetLength(1) == 7. Both the
		/// list and its one array are shared objects: adding a frame or writing a cell changes what
		/// every other holder of this field sees afterwards.
		/// </summary>
		public static List<NeonDfBox.LightEn[,]> Clear = new List<NeonDfBox.LightEn[,]> { new NeonDfBox.LightEn[7,7] };

		/// <summary>
		/// Seven rows by one column, 7 cells in all, created without an initializer, so each cell
		/// is default(LightEn) rather than an explicit None. It is narrower than every glyph below.
		/// It also differs from SignSpace in shape and content: SignSpace is [7,4] and lights its
		/// bottom row. As a worked number, laying out charA, Space and charB edge to edge by
		/// GetLength(1) takes 5 + 1 + 5 = 11 columns, where SignSpace in the middle would make it 5
		/// + 4 + 5 = 14.
		/// </summary>
		public static NeonDfBox.LightEn[,] Space = new NeonDfBox.LightEn[7, 1];
		/// <summary>
		/// Outer braces are rows and inner braces columns, so this is [7,5], read as charA[row,
		/// column], with GetLength(0) of 7 and GetLength(1) of 5. Row 0 lights columns 1 to 3, row
		/// 3 lights all five, and rows 1, 2 and 4 to 6 light only columns 0 and 4, giving 18 White
		/// cells out of 35. Rows 1 to 6 equal charH's rows 1 to 6 cell for cell, so the two differ
		/// only in row 0: here the corners [0,0] and [0,4] are None, where charH has them White.
		/// </summary>
		public static NeonDfBox.LightEn[,] charA = new NeonDfBox.LightEn[,] { 
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White } };

		/// <summary>
		/// [7,5] with 20 White cells. Rows 0, 3 and 6 light columns 0 to 3 and leave column 4 off,
		/// and rows 1, 2, 4 and 5 light columns 0 and 4, so the right edge is lit only between the
		/// bars. Against charD only row 3 differs: here it lights columns 0 to 3, while charD
		/// lights columns 0 and 4. Each field is its own array, so editing a shared-looking row in
		/// one glyph does not change the other.
		/// </summary>
		public static NeonDfBox.LightEn[,] charB = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None }};

		/// <summary>
		/// [7,5] with 13 White cells. Rows 0 and 6 light columns 1 to 3, rows 1 and 5 light columns
		/// 0 and 4, and rows 2 to 4 light column 0 alone, leaving the right side open. It differs
		/// from charO only in rows 2 to 4, where charO also lights column 4. As an example,
		/// charC[3,4] is None while charO[3,4] is White, and charC[1,4] and charO[1,4] are both
		/// White.
		/// </summary>
		public static NeonDfBox.LightEn[,] charC = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None } };

		/// <summary>
		/// [7,5] with 18 White cells. Rows 0 and 6 light columns 0 to 3 and rows 1 to 5 light
		/// columns 0 and 4. Rows 1 to 5 are the same as charO's, so the two differ only in the top
		/// and bottom rows. There charD lights column 0 and charO does not, and column 4 is off in
		/// both: charD[0,0] is White and charO[0,0] is None.
		/// </summary>
		public static NeonDfBox.LightEn[,] charD = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None } };

		/// <summary>
		/// [7,5] with 18 White cells. Column 0 is lit in every row, rows 0 and 6 light all five
		/// columns, and row 3 lights columns 0 to 3, one cell shorter than the outer bars. Rows 0
		/// to 5 are identical to charF, so only row 6 tells the two apart: charE[6,4] is White and
		/// charF[6,4] is None. The difference in count is exactly that row's four extra cells, 18
		/// against 14.
		/// </summary>
		public static NeonDfBox.LightEn[,] charE = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White } };

		/// <summary>
		/// [7,5] with 14 White cells. Column 0 is lit in all seven rows, plus columns 1 to 4 in row
		/// 0 and columns 1 to 3 in row 3. That is charE without its bottom bar, 18 - 4 = 14.
		/// Columns 1 to 4 are None in rows 4 to 6, so below the middle bar the glyph is a single
		/// lit column.
		/// </summary>
		public static NeonDfBox.LightEn[,] charF = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None } };

		/// <summary>
		/// [7,5] with 17 White cells. Row 0 lights columns 1 to 4 and so reaches the right edge,
		/// unlike charC and charO, whose top rows stop at column 3. Row 2 lights only column 0,
		/// which opens the right side. Row 3 lights columns 0, 3 and 4 to form the inner bar, rows
		/// 4 and 5 light columns 0 and 4, and row 6 closes with columns 1 to 3, leaving both bottom
		/// corners None.
		/// </summary>
		public static NeonDfBox.LightEn[,] charG = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None } };

		/// <summary>
		/// [7,5] with 17 White cells: columns 0 and 4 in every row give 14, and columns 1 to 3 in
		/// row 3 add 3 more. Row 3 is the only full row. Rows 1 to 6 reappear in charA. Rows 0 and
		/// 3 to 6 reappear in charK, and rows 0 to 2 in charU, charV, charW and charY, so these
		/// glyphs can be checked row by row against each other after an edit.
		/// </summary>
		public static NeonDfBox.LightEn[,] charH = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White } };

		/// <summary>
		/// Only three columns wide, [7,3], so GetLength(1) is 3 rather than the 5 of most letters.
		/// Glyphs placed edge to edge by their own widths shift accordingly: charA then charI
		/// covers 5 + 3 = 8 columns. Rows 0 and 6 light all three columns and rows 1 to 5 light the
		/// middle column, for 11 White cells. num1 has the same width and the same bottom row and
		/// differs only in rows 0 and 1.
		/// </summary>
		public static NeonDfBox.LightEn[,] charI = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White } };

		/// <summary>
		/// [7,5] with 12 White cells. Row 0 lights columns 2 to 4, and the stem runs down column 3
		/// from row 0 to row 5. Rows 4 and 5 add column 0, and row 6 lights columns 1 and 2, so the
		/// lowest row sits left of the stem: charJ[6,3] is None. Column 4 is lit only in row 0, and
		/// column 0 only in rows 4 and 5.
		/// </summary>
		public static NeonDfBox.LightEn[,] charJ = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None } };

		/// <summary>
		/// [7,5] with 17 White cells. Column 0 is lit in all rows. The upper rows step leftward
		/// from the right edge: row 0 at column 4, row 1 at column 3, row 2 at column 2. Row 3
		/// lights all five, and rows 4 to 6 light column 4 again. Rows 0 and 3 to 6 equal charH's,
		/// so the two differ only in rows 1 and 2, where this glyph lights columns 3 and 2 instead
		/// of column 4.
		/// </summary>
		public static NeonDfBox.LightEn[,] charK = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White } };

		/// <summary>
		/// [7,4], four columns wide. Column 0 is lit in every row, row 5 adds column 3, and row 6
		/// lights all four, for 11 White cells. Because GetLength(1) is 4, code that assumed the
		/// five-column width of most letters would reach index [r,4] and throw
		/// IndexOutOfRangeException. Reading widths from the array itself avoids that for this
		/// glyph, charI, the digits and the signs alike.
		/// </summary>
		public static NeonDfBox.LightEn[,] charL = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White } };

		/// <summary>
		/// [7,5] with 17 White cells. Column 0 is lit in all seven rows. Row 0 adds column 1 only,
		/// rows 1 to 3 add columns 2 and 4, and rows 4 to 6 add column 3. Column 4 is therefore lit
		/// only in rows 1 to 3, so charM[6,4] is None while charM[6,3] is White. No row here lights
		/// more than three cells.
		/// </summary>
		public static NeonDfBox.LightEn[,] charM = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None } };

		/// <summary>
		/// [7,5] with 19 White cells. Columns 0 and 4 are lit in every row. The inner cells sit at
		/// column 1 in row 1, column 2 in rows 2 to 4, and column 3 in row 5. Rows 0 and 6 have no
		/// inner cell and match charH's rows 0 and 6. Rows 2 to 4 light column 2 the same way charW
		/// does in its rows 3 and 4.
		/// </summary>
		public static NeonDfBox.LightEn[,] charN = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White } };

		/// <summary>
		/// [7,5] with 16 White cells. Rows 0 and 6 light columns 1 to 3, leaving all four corners
		/// None, and rows 1 to 5 light columns 0 and 4. It differs from charU only in row 0, where
		/// charU lights columns 0 and 4 instead of 1 to 3, and from charD only in rows 0 and 6. It
		/// differs from charC in rows 2 to 4, where charC leaves column 4 dark.
		/// </summary>
		public static NeonDfBox.LightEn[,] charO = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None } };

		/// <summary>
		/// [7,5] with 16 White cells. Rows 0 and 4 light columns 0 to 3, rows 1 to 3 light columns
		/// 0 and 4, and rows 5 and 6 light column 0 only. Rows 0 to 4 equal charR's, so the two
		/// glyphs differ only in rows 5 and 6. The closed part spans five rows, 0 to 4, while
		/// charB's upper part closes at row 3.
		/// </summary>
		public static NeonDfBox.LightEn[,] charP = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None } };

		/// <summary>
		/// [7,5], though the body uses columns 0 to 3. Rows 0 and 6 light columns 1 and 2, and rows
		/// 1 to 3 light columns 0 and 3. Row 4 adds column 2, and row 5 adds column 4, which makes
		/// the tail reach the last column. charQ[5,4] is the only White cell in column 4. In all
		/// there are 16 White cells.
		/// </summary>
		public static NeonDfBox.LightEn[,] charQ = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None } };

		/// <summary>
		/// [7,5] with 19 White cells. Rows 0 to 4 repeat charP, a shape closed from row 0 to row 4.
		/// Row 5 lights columns 0 and 2, and row 6 lights columns 0, 3 and 4, so the leg steps from
		/// column 2 to columns 3 and 4 across the last two rows. The three extra cells over charP
		/// (19 - 16) are exactly [5,2], [6,3] and [6,4].
		/// </summary>
		public static NeonDfBox.LightEn[,] charR = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White } };

		/// <summary>
		/// [7,5] with 15 White cells. Rows 0, 3 and 6 light columns 1 to 3. Between them, row 1
		/// lights both edges, row 2 only column 0, row 4 only column 4, and row 5 both edges again.
		/// charS[2,0] and charS[4,4] are the only lit cells in their rows, which is what moves the
		/// stroke from the left side to the right between the top and bottom halves.
		/// </summary>
		public static NeonDfBox.LightEn[,] charS = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None } };

		/// <summary>
		/// [7,5] with 11 White cells: all five of row 0 and column 2 in rows 1 to 6. Column 2 is
		/// the middle of five indices (5 / 2 = 2 in integer division), so the stem is centred with
		/// two dark columns on each side. charY uses the same column for the lower three rows of
		/// its stem.
		/// </summary>
		public static NeonDfBox.LightEn[,] charT = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None } };

		/// <summary>
		/// [7,5] with 15 White cells. Rows 0 to 5 light columns 0 and 4, and row 6 lights columns 1
		/// to 3, so both bottom corners are None. It is charO with row 0 replaced by an edge-only
		/// row, one cell fewer in total, 15 against 16. Rows 0 to 2 also match charH, charV, charW
		/// and charY.
		/// </summary>
		public static NeonDfBox.LightEn[,] charU = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None } };

		/// <summary>
		/// [7,5] with 13 White cells. Rows 0 to 2 light the edge columns 0 and 4, rows 3 to 5 move
		/// in to columns 1 and 3, and row 6 lights only column 2. The first four rows equal
		/// charY's, so the two glyphs differ from row 4 down. There this glyph keeps two cells per
		/// row until the single cell at [6,2], while charY narrows to column 2 at once.
		/// </summary>
		public static NeonDfBox.LightEn[,] charV = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None } };

		/// <summary>
		/// [7,5] with 16 White cells. Rows 0 to 2 light columns 0 and 4, rows 3 and 4 add column 2
		/// between them, and rows 5 and 6 shift to columns 1 and 3. The top three rows are the same
		/// as in charH, charU, charV and charY. Each glyph is a separate array, so a change to
		/// those rows here is not carried into the others.
		/// </summary>
		public static NeonDfBox.LightEn[,] charW = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None } };

		/// <summary>
		/// [7,5] with 13 White cells, symmetric top to bottom: row r equals row 6 - r for every r.
		/// Rows 0, 1, 5 and 6 light columns 0 and 4, rows 2 and 4 light columns 1 and 3, and row 3,
		/// the middle row, lights column 2 alone. It is also symmetric left to right, with column c
		/// matching column 4 - c in every row.
		/// </summary>
		public static NeonDfBox.LightEn[,] charX = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White } };

		/// <summary>
		/// [7,5] with 11 White cells. Rows 0 to 2 light columns 0 and 4, row 3 lights columns 1 and
		/// 3, and rows 4 to 6 light column 2 only, the same stem column as charT. charY[3,2] is
		/// None, so the arms in row 3 meet the stem only at its corners, at [4,2].
		/// </summary>
		public static NeonDfBox.LightEn[,] charY = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None } };

		/// <summary>
		/// [7,5] with 15 White cells. Rows 0 and 6 are fully lit, and each row from 1 to 5 lights
		/// one cell on the diagonal at column 5 - row: row 1 at column 4, row 3 at column 2, row 5
		/// at column 0. That formula holds for every inner row, so any of them can be checked
		/// against it. Row 5's cell joins the bottom bar at its left end.
		/// </summary>
		public static NeonDfBox.LightEn[,] charZ = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White } };

		/// <summary>
		/// [7,3], the narrowest digit; num2 to num0 are all four columns wide. Column 1 is lit in
		/// every row, row 1 adds column 0, and row 6 lights all three, for 10 White cells. It
		/// shares its width and its bottom row with charI. It differs from charI in rows 0 and 1,
		/// where charI lights a full top bar and then column 1 alone.
		/// </summary>
		public static NeonDfBox.LightEn[,] num1 = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White } };

		/// <summary>
		/// [7,4] with 12 White cells. Row 0 lights columns 1 and 2 and row 1 lights columns 0 and
		/// 3. From row 2 one cell per row steps down and left: row 2 at column 3, row 3 at column
		/// 2, row 4 at column 1, row 5 at column 0. Row 6 lights all four columns. Rows 3 to 5
		/// match num7's rows 3 to 5.
		/// </summary>
		public static NeonDfBox.LightEn[,] num2 = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White } };

		/// <summary>
		/// [7,4] with 12 White cells, symmetric top to bottom, with row r equal to row 6 - r. Rows
		/// 0, 3 and 6 light columns 1 and 2, rows 1 and 5 light columns 0 and 3, and rows 2 and 4
		/// light column 3 only. It differs from num8 only in rows 2 and 4, where num8 also lights
		/// column 0; that accounts for num8's two extra cells, 14 against 12.
		/// </summary>
		public static NeonDfBox.LightEn[,] num3 = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None } };

		/// <summary>
		/// [7,4] with 13 White cells. Rows 0 to 3 light columns 0 and 3, row 4 lights columns 1 to
		/// 3, and rows 5 and 6 light column 3 alone. Column 3 is lit in all seven rows. num4[4,0]
		/// is None, so the left column ends at row 3 and touches the row-4 bar only diagonally, at
		/// [4,1].
		/// </summary>
		public static NeonDfBox.LightEn[,] num4 = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White } };

		/// <summary>
		/// [7,4] with 14 White cells. Row 0 lights all four columns, rows 1 and 2 light column 0,
		/// row 3 lights columns 0 to 2, rows 4 and 5 light column 3, and row 6 lights columns 0 to
		/// 2. Column 3 is lit only in rows 0, 4 and 5, so num5[6,3] and num5[3,3] are None, and
		/// both the middle and bottom rows stop one cell short of the right edge.
		/// </summary>
		public static NeonDfBox.LightEn[,] num5 = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None } };

		/// <summary>
		/// [7,4] with 14 White cells. Rows 0, 1, 4, 5 and 6 are the same as num8's, and the two
		/// differ only in rows 2 and 3. Here row 2 lights column 0 alone and row 3 lights columns 0
		/// to 2, where num8 lights columns 0 and 3 and then columns 1 and 2. The cell counts still
		/// match, 14 each.
		/// </summary>
		public static NeonDfBox.LightEn[,] num6 = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None } };

		/// <summary>
		/// [7,4] with 11 White cells. Row 0 lights all four columns, and row 1 lights columns 0 and
		/// 3, so num7[1,0] is White just under the top bar. From row 2 down, one cell per row steps
		/// left: column 3, then 2, then 1, then column 0 in both rows 5 and 6.
		/// </summary>
		public static NeonDfBox.LightEn[,] num7 = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None } };

		/// <summary>
		/// [7,4] with 14 White cells, two in every row. Rows 0, 3 and 6 light columns 1 and 2, and
		/// the other four rows light columns 0 and 3, giving two stacked closed loops that meet at
		/// row 3. It is symmetric top to bottom, with row r equal to row 6 - r. Its first four rows
		/// are also num9's first four, and rows 0 and 6 are reused by num0.
		/// </summary>
		public static NeonDfBox.LightEn[,] num8 = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None } };

		/// <summary>
		/// [7,4] with 11 White cells. Rows 0 to 3 repeat num8, a closed loop, and rows 4 to 6 light
		/// one cell each: column 2, then 1, then 0. Column 3 is lit only in rows 1 and 2. The tail
		/// therefore runs from below the loop to the bottom-left corner, num9[6,0].
		/// </summary>
		public static NeonDfBox.LightEn[,] num9 = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None } };

		/// <summary>
		/// [7,4] with 16 White cells. Rows 0 and 6 light columns 1 and 2 as in num8, and columns 0
		/// and 3 are lit in rows 1 to 5. Two inner cells are added, num0[1,2] and num0[5,1]. They
		/// lie on a line from upper right to lower left inside the outline, and are the only lit
		/// cells not on the border.
		/// </summary>
		public static NeonDfBox.LightEn[,] num0 = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None } };

		/// <summary>
		/// [7,4] with only row 6 lit, all four of its cells White; rows 0 to 5 are None. It is not
		/// interchangeable with Space: that field is one column wide and holds default values in
		/// all seven cells. Swapping one for the other changes the column count by three and
		/// whether a bottom bar shows. Its four cells make it the glyph with the fewest lit cells.
		/// </summary>
		public static NeonDfBox.LightEn[,] SignSpace = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White}
		};

		/// <summary>
		/// [7,4] with one White cell per row, seven in all: row 0 at column 3, rows 1 and 2 at
		/// column 2, rows 3 to 5 at column 1, and row 6 at column 0. It is the exact left-right
		/// mirror of SignBackSlash: for every row r and column c, SignSlash[r, c] equals
		/// SignBackSlash[r, 3 - c]. Editing one of the two without the other breaks that relation.
		/// </summary>
		public static NeonDfBox.LightEn[,] SignSlash = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
		};

		/// <summary>
		/// [7,4] with one White cell per row: row 0 at column 0, rows 1 and 2 at column 1, rows 3
		/// to 5 at column 2, and row 6 at column 3. The runs are one, two, three and one rows long,
		/// so the line is not an even diagonal. As a check, [4,2] is White and [4,1] is None.
		/// Mirroring each row about column 1.5 gives SignSlash.
		/// </summary>
		public static NeonDfBox.LightEn[,] SignBackSlash = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White}
		};

		/// <summary>
		/// [7,4] with 18 White cells. Columns 1 and 3 are lit in all seven rows, and rows 1 and 5
		/// are lit across all four columns to form the bars. Columns 0 and 2 are lit only where
		/// those bars cross them. The comma after the last row is accepted by C# array initializers
		/// and adds no row, so GetLength(0) is still 7.
		/// </summary>
		public static NeonDfBox.LightEn[,] SignHashtag = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White },
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White },
		};

		/// <summary>
		/// [7,4], though only column 0 is ever lit: rows 0 to 3 and row 6, five White cells, with
		/// rows 4 and 5 left dark as the gap. Columns 1 to 3 are None in every row. The lit part is
		/// therefore one column wide while GetLength(1) still reports 4, so a layout that advances
		/// by GetLength(1) leaves three dark columns after the mark.
		/// </summary>
		public static NeonDfBox.LightEn[,] SignExclamation = new NeonDfBox.LightEn[,] {
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
			{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
			{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}
		};

		
		/// <summary>
		/// Six 7x7 frames, each one colour in all 49 cells: Pink25, Pink50, Pink75, Pink, Pink50,
		/// Pink25, in list order. The sequence rises through four members and falls back through
		/// two, so Pink75 appears once and index 3 is the only plain Pink frame. Frames 1 and 4,
		/// and frames 0 and 5, have equal contents but are distinct arrays. Count is 6; the List
		/// indexer throws ArgumentOutOfRangeException at index 6 or above.
		/// </summary>
		public static List<NeonDfBox.LightEn[,]> Alpha1 = new List<NeonDfBox.LightEn[,]> {
			new NeonDfBox.LightEn[,]{
				{ NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25},
				{ NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25},
				{ NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25},
				{ NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25},
				{ NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25},
				{ NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25},
				{ NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25}},
			new NeonDfBox.LightEn[,]{
				{ NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50},
				{ NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50},
				{ NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50},
				{ NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50},
				{ NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50},
				{ NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50},
				{ NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50}},
			new NeonDfBox.LightEn[,]{
				{ NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75},
				{ NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75},
				{ NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75},
				{ NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75},
				{ NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75},
				{ NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75},
				{ NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75, NeonDfBox.LightEn.Pink75}},
			new NeonDfBox.LightEn[,]{
				{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink},
				{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink},
				{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink},
				{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink},
				{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink},
				{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink},
				{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink}},
			new NeonDfBox.LightEn[,]{
				{ NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50},
				{ NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50},
				{ NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50},
				{ NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50},
				{ NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50},
				{ NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50},
				{ NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50, NeonDfBox.LightEn.Pink50}},
			new NeonDfBox.LightEn[,]{
				{ NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25},
				{ NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25},
				{ NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25},
				{ NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25},
				{ NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25},
				{ NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25},
				{ NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25, NeonDfBox.LightEn.Pink25}}};

		/// <summary>
		/// Thirteen 7x7 frames in which a left-pointing chevron of Green cells, each followed on
		/// its right by Green75, Green50 and Green25, enters at the right edge and moves one column
		/// left per frame. In frame i the tip is at [3, 6 - i], and row r's run starts at column (6
		/// - i) + |r - 3|. Cells past either edge are simply absent. In frame 12 the row-0 run
		/// starts at -6 + 3 = -3, so only its Green25 cell at [0,0] is left, with its twin at
		/// [6,0].
		/// </summary>
		public static List<NeonDfBox.LightEn[,]> Alpha2 = new List<NeonDfBox.LightEn[,]> {
			new NeonDfBox.LightEn[,]{
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
			new NeonDfBox.LightEn[,]{
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
			new NeonDfBox.LightEn[,]{
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
			new NeonDfBox.LightEn[,]{
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green}},
			new NeonDfBox.LightEn[,]{
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75}},
			new NeonDfBox.LightEn[,]{
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50}},
			new NeonDfBox.LightEn[,]{
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25}},
			new NeonDfBox.LightEn[,]{
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None}},
			new NeonDfBox.LightEn[,]{
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
			new NeonDfBox.LightEn[,]{
				{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
			new NeonDfBox.LightEn[,]{
				{ NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
			new NeonDfBox.LightEn[,]{
				{ NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
			new NeonDfBox.LightEn[,]{
				{ NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}}};

		/// <summary>
		/// A single 7x7 frame equal, cell for cell, to Alpha2[6]: the Green tip is at [3,0], the
		/// arms reach column 3 in rows 0 and 6, and each Green cell is followed on its right by
		/// Green75, Green50 and Green25. It is its own array, not a reference to the list element,
		/// so a write here leaves Alpha2[6] unchanged and the reverse holds as well. Rows 0 and 6
		/// are equal, as are rows 1 and 5 and rows 2 and 4.
		/// </summary>
		public static NeonDfBox.LightEn[,] Alpha2P = new NeonDfBox.LightEn[,]{
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25}};

		/// <summary>
		/// Another 7x7 frame whose 49 cells match Alpha2P and Alpha2[6] one for one, so three
		/// separate arrays hold the same chevron, and editing one leaves the other two as they
		/// were. The Green cell in row r sits at column |r - 3|, for example column 3 in row 0 and
		/// column 0 in row 3. Each run is four cells long, so row 0's Green25 lands on the last
		/// column, index 6.
		/// </summary>
		public static NeonDfBox.LightEn[,] Panorama = new NeonDfBox.LightEn[,]{
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green75, NeonDfBox.LightEn.Green50, NeonDfBox.LightEn.Green25}};

		/// <summary>
		/// The only array here wider than seven columns: [7,14], so GetLength(1) is 14, twice a
		/// frame's width. Row r lights a White band of eight cells from column r to column r + 7,
		/// so the band slants down and right, and row 6 ends at column 13. Green fills 3 - r cells
		/// at the right end of rows 0 to 2. Pink fills r - 3 cells at the left of rows 4 to 6.
		/// Wherever a coloured triangle is present, three None cells separate it from the band.
		/// </summary>
		public static NeonDfBox.LightEn[,] PanoramaTest = new NeonDfBox.LightEn[,]{
				{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
				{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
				{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White}};

		/// <summary>
		/// Thirty-one 7x7 frames, indexes 0 to 30. Frames 0 to 3 grow a White square from [3,3]
		/// inside Green outlines of 3x3, 5x5 and then the full border. Frames 4 to 6 cut a None
		/// square of 1, 9 and then 25 cells into full White. Frames 7 to 15 spread a Pink diagonal
		/// cross with White and then Blue between its arms until frame 15 is all Blue. Frames 16 to
		/// 19 move White marks out to the corners. Frames 20 to 26 turn a Pink plus, with 26 equal
		/// to 20, and frames 27 to 30 fade it to None.
		/// </summary>
		public static List<NeonDfBox.LightEn[,]> Anim1 = new List<NeonDfBox.LightEn[,]>(){
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green},
						{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Green},
						{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Green},
						{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Green},
						{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Green},
						{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Green},
						{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None}}};

		/// <summary>
		/// Sixteen 7x7 frames in which a diagonal band sweeps from [0,0] to [6,6]. With s = row +
		/// column, frame k lights Pink where s is k - 1 or k and White where s is k - 3, leaving s
		/// = k - 2 dark; values of s outside 0 to 12 have no cells. As a check, frame 4 has White
		/// at [0,1] and [1,0] (s = 1) and Pink at s = 3 and 4. Frame 13 has Pink only at [6,6] (s =
		/// 12), and frame 15 shows only White [6,6].
		/// </summary>
		public static List<NeonDfBox.LightEn[,]> Anim2 = new List<NeonDfBox.LightEn[,]>(){
				new NeonDfBox.LightEn[,]{
					{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
				new NeonDfBox.LightEn[,]{
					{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
				new NeonDfBox.LightEn[,]{
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
				new NeonDfBox.LightEn[,]{
					{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
				new NeonDfBox.LightEn[,]{
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
				new NeonDfBox.LightEn[,]{
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
				new NeonDfBox.LightEn[,]{
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
				new NeonDfBox.LightEn[,]{
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
				new NeonDfBox.LightEn[,]{
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
				new NeonDfBox.LightEn[,]{
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
				new NeonDfBox.LightEn[,]{
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
				new NeonDfBox.LightEn[,]{
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None}},
				new NeonDfBox.LightEn[,]{
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink}},
				new NeonDfBox.LightEn[,]{
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink}},
				new NeonDfBox.LightEn[,]{
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None}},
				new NeonDfBox.LightEn[,]{
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White}}};

		/// <summary>
		/// Seven 7x7 frames: square outlines close inward in White, then open outward in Green.
		/// Frame i lights the cells whose distance max(|r - 3|, |c - 3|) from the centre equals |3
		/// - i|. Frames 0 to 2 do this in White, for distances 3, 2 and 1. Frame 3 lights only
		/// [3,3], now in Green. Frames 4 to 6 light distances 1, 2 and 3 in Green. The first and
		/// last frames therefore light the same 24 border cells in different colours.
		/// </summary>
		public static List<NeonDfBox.LightEn[,]> Anim3 = new List<NeonDfBox.LightEn[,]>(){
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
				new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green},
						{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
						{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
						{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
						{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
						{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
						{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Green}}};

		/// <summary>
		/// Five 7x7 checkerboards split by the parity of row + column. Even cells, which include
		/// all four corners and number 25, take one member, and the 24 odd cells take the other.
		/// Written as (even, odd), the frames are (White, None), (Pink, White), (Pink, Green),
		/// (Blue, Green) and (Blue, None). After frame 0 each step changes only one of the two
		/// classes. The last frame lights the same 25 cells as the first, with Blue in place of
		/// White.
		/// </summary>
		public static List<NeonDfBox.LightEn[,]> Anim4 = new List<NeonDfBox.LightEn[,]>(){
			new NeonDfBox.LightEn[,]{
					{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White}},
			new NeonDfBox.LightEn[,]{
					{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink},
					{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White},
					{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink},
					{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White},
					{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink},
					{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White},
					{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink}},
			new NeonDfBox.LightEn[,]{
					{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink},
					{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green},
					{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink},
					{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green},
					{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink},
					{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green},
					{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink}},
			new NeonDfBox.LightEn[,]{
					{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue},
					{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green},
					{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue},
					{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green},
					{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue},
					{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green},
					{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue}},
			new NeonDfBox.LightEn[,]{
					{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue}}};

		/// <summary>
		/// Six 7x7 frames that shrink a Blue field to one Pink cell. Frame 0 is all Blue and frame
		/// 1 turns the four corners Pink. Frame 2 darkens the corners and draws a Pink ring around
		/// a Blue core. Frame 3 darkens the whole outer ring and keeps Pink around a five-cell Blue
		/// plus. Frame 4 leaves a Pink plus and frame 5 only [3,3]. The lit count goes 49, 49, 45,
		/// 21, 5, 1 and never rises, and [3,3] stays Blue until frame 4.
		/// </summary>
		public static List<NeonDfBox.LightEn[,]> Anim5 = new List<NeonDfBox.LightEn[,]>(){
			new NeonDfBox.LightEn[,]{
					{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
					{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
					{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
					{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
					{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
					{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
					{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue}},
			new NeonDfBox.LightEn[,]{
					{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink},
					{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
					{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
					{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
					{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
					{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue},
					{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink}},
			new NeonDfBox.LightEn[,]{
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink},
					{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink},
					{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink},
					{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink},
					{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None}},
			new NeonDfBox.LightEn[,]{
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
			new NeonDfBox.LightEn[,]{
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}},
			new NeonDfBox.LightEn[,]{
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
					{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None}}};

		/// <summary>
		/// Four 7x7 frames written out cell by cell in None, White, Pink, Green and Blue. They do
		/// not follow row-plus-column rules like the ones behind Anim2 and Anim4. They are fixed
		/// literals, so the same four layouts come back on every run; nothing here draws values at
		/// run time. No shaded member such as Green50 or Pink25 appears. One cell is constant
		/// across the set: [0,3] is Pink in all four frames. Count is 4, so valid indexes are 0 to
		/// 3.
		/// </summary>
		public static List<NeonDfBox.LightEn[,]> Rnd1 = new List<NeonDfBox.LightEn[,]>(){
			new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None}},
			new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue},
						{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White}},
			new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White}},
			new NeonDfBox.LightEn[,]{
						{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green},
						{ NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None},
						{ NeonDfBox.LightEn.None, NeonDfBox.LightEn.Blue, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.Pink, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.Green},
						{ NeonDfBox.LightEn.White, NeonDfBox.LightEn.None, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White, NeonDfBox.LightEn.Green, NeonDfBox.LightEn.None, NeonDfBox.LightEn.White}}
		};
	}
}
