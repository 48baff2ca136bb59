// Stand-in for the document library that the four example programs import, written from their calls:
// the table element, its rows, columns and cells.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;

namespace Mocosh.Documents
{
	public enum SetBorderStyle
	{
		All
	}

	/// <summary>
	/// A table whose cells grow to fit their content: a row is as tall as its tallest cell, a column as
	/// wide as its widest one-column content, and a spanning cell's extra goes to its last column.
	/// </summary>
	public class TableRectElement : RectElement
	{
		/// <summary>
		/// The space in points between a cell's edge and its content.
		/// </summary>
		internal const float Padding = 1;

		/// <summary>
		/// The column widths and row heights in points, from the last Measure(), which also lays the
		/// cells' content out into their Bounds, as wide as their cell so that a text aligns in it.
		/// </summary>
		internal float[] ColumnWidths, RowHeights;

		public TableRectElement()
		{
		}

		public TableRectElement(DocumentUnit unit, int columns, int rows, float width) : this(unit, 0, 0, columns, rows, width)
		{
		}

		public TableRectElement(DocumentUnit unit, float x, float y, int columns, int rows, float width) : base(unit, x, y, width, 0)
		{
			for (int column = 0; column < columns; column++)
				Columns.Add(new Column { Width = width / columns });
			for (int row = 0; row < rows; row++)
			{
				Rows.Add(new Row());
				for (int column = 0; column < columns; column++)
					Rows[row].Cells.Add(new Cell());
			}
		}

		public List<Column> Columns { get; set; } = new List<Column>();
		public List<Row> Rows { get; set; } = new List<Row>();
		public int HeaderRowsCount { get; set; }

		public Cell this[int row, int column]
		{
			get { return Rows[row].Cells[column]; }
		}

		public void SetBorder(SetBorderStyle style, Border border)
		{
			foreach (Row row in Rows)
				foreach (Cell cell in row.Cells)
					cell.LeftBorder = cell.TopBorder = cell.RightBorder = cell.BottomBorder = border;
		}

		internal override IEnumerable<RectElement> Children
		{
			get
			{
				foreach (Row row in Rows)
					foreach (Cell cell in row.Cells)
						if (cell.Value != null)
							yield return cell.Value;
			}
		}

		/// <summary>
		/// The cells that show, as row, column and the number of columns they cover.
		/// </summary>
		internal IEnumerable<int[]> Spans()
		{
			for (int row = 0; row < Rows.Count; row++)
			{
				int span;
				for (int column = 0; column < Columns.Count; column += span)
				{
					span = Math.Min(Math.Max(1, this[row, column].ColSpan), Columns.Count - column);
					yield return new int[] { row, column, span };
				}
			}
		}

		/// <summary>
		/// The rectangle of a cell, from the table's top left.
		/// </summary>
		internal RectangleF CellBounds(int[] span)
		{
			return new RectangleF(Sum(ColumnWidths, 0, span[1]), Sum(RowHeights, 0, span[0]), Sum(ColumnWidths, span[1], span[2]), RowHeights[span[0]]);
		}

		internal override SizeF Measure()
		{
			Column last = Columns[Columns.Count - 1];
			last.Width = Width;
			foreach (Column column in Columns)
				if (column != last)
					last.Width -= column.Width;
			ColumnWidths = Columns.ConvertAll(delegate(Column column) { return Document.Points(Unit, column.Width); }).ToArray();
			RowHeights = new float[Rows.Count];
			List<int[]> spans = new List<int[]>(Spans());
			SizeF[] sizes = new SizeF[spans.Count];
			for (int i = 0; i < spans.Count; i++)
			{
				RectElement value = this[spans[i][0], spans[i][1]].Value;
				SizeF offset = new SizeF(Padding, Padding);
				if (value == null)
					sizes[i] = new SizeF(0, Canvas.MeasureText("Ag", DefaultFont).Height);
				else
				{
					offset += new SizeF(Document.Points(value.Unit, value.X), Document.Points(value.Unit, value.Y));
					sizes[i] = value.Measure();
					value.Bounds = new RectangleF(offset.ToPointF(), sizes[i]);
				}
				sizes[i] += offset + new SizeF(Padding, Padding);
				RowHeights[spans[i][0]] = Math.Max(RowHeights[spans[i][0]], sizes[i].Height);
			}
			for (int pass = 1; pass <= 2; pass++)
				for (int i = 0; i < spans.Count; i++)
				{
					float extra = sizes[i].Width - Sum(ColumnWidths, spans[i][1], spans[i][2]);
					if (extra > 0 && (spans[i][2] == 1) == (pass == 1))
						ColumnWidths[spans[i][1] + spans[i][2] - 1] += extra;
				}
			foreach (int[] span in spans)
			{
				RectElement value = this[span[0], span[1]].Value;
				RectangleF cell = CellBounds(span);
				if (value != null)
					value.Bounds = new RectangleF(cell.X + value.Bounds.X, cell.Y + value.Bounds.Y, Math.Max(value.Bounds.Width, cell.Width - value.Bounds.X - Padding), value.Bounds.Height);
			}
			return new SizeF(Sum(ColumnWidths, 0, ColumnWidths.Length), Sum(RowHeights, 0, RowHeights.Length));
		}

		internal override void Draw(Canvas canvas, RectangleF bounds, Page page)
		{
			for (int row = 0; row < Rows.Count; row++)
				if (!Rows[row].BackColor.IsEmpty)
					canvas.Fill(Rows[row].BackColor, new RectangleF(bounds.X, bounds.Y + Sum(RowHeights, 0, row), Sum(ColumnWidths, 0, ColumnWidths.Length), RowHeights[row]));
			foreach (int[] span in Spans())
			{
				Cell cell = this[span[0], span[1]];
				RectangleF r = CellBounds(span);
				r.Offset(bounds.Location);
				if (cell.Value != null)
				{
					RectangleF content = cell.Value.Bounds;
					content.Offset(bounds.Location);
					cell.Value.Paint(canvas, content, page);
				}
				Border.Draw(canvas, r, cell.LeftBorder, cell.TopBorder, cell.RightBorder, cell.BottomBorder);
			}
		}

		internal override void Html(HtmlWriter html, RectangleF bounds, Page page)
		{
			html.Table(this, page);
		}

		static float Sum(float[] values, int start, int count)
		{
			float sum = 0;
			for (int i = start; i < start + count; i++)
				sum += values[i];
			return sum;
		}
	}

	public class Column
	{
		public float Width { get; set; }
	}

	public class Row
	{
		[XmlIgnore]
		public Color BackColor { get; set; }
		public List<Cell> Cells { get; set; } = new List<Cell>();

		[XmlElement("BackColor")]
		public string BackColorHtml
		{
			get { return ColorTranslator.ToHtml(BackColor); }
			set { BackColor = ColorTranslator.FromHtml(value); }
		}
	}

	/// <summary>
	/// A table cell: its content, the columns it covers, and its borders.
	/// </summary>
	public class Cell
	{
		public RectElement Value { get; set; }
		public int ColSpan { get; set; } = 1;
		public Border LeftBorder { get; set; }
		public Border TopBorder { get; set; }
		public Border RightBorder { get; set; }
		public Border BottomBorder { get; set; }
	}
}
