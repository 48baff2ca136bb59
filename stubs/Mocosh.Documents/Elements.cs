// Stand-in for the document library that the four example programs import, written from their calls:
// the elements that a region holds, their borders and parameters.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

namespace Mocosh.Documents
{
	/// <summary>
	/// What every element has: a position in its own unit, colours, borders, parameters and mouse events.
	/// </summary>
	[XmlInclude(typeof(TextRectElement)), XmlInclude(typeof(PageNumAutoField)), XmlInclude(typeof(PageCountAutoField))]
	[XmlInclude(typeof(DateTimeAutoField)), XmlInclude(typeof(TableRectElement)), XmlInclude(typeof(ImageRectElement))]
	public abstract class RectElement : DocObject
	{
		internal static readonly Font DefaultFont = new Font("Times New Roman", 8.25f);

		/// <summary>
		/// Where the last layout put this element, in points: on its page, or, in a table cell, from
		/// the table's top left.
		/// </summary>
		internal RectangleF Bounds;

		protected RectElement()
		{
		}

		protected RectElement(DocumentUnit unit, float x, float y, float width, float height)
		{
			Unit = unit;
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}

		public DocumentUnit Unit { get; set; }
		public float X { get; set; }
		public float Y { get; set; }
		public float Width { get; set; }
		public float Height { get; set; }
		public string EditorId { get; set; }
		[XmlIgnore]
		public Color ForeColor { get; set; } = Color.Black;
		[XmlIgnore]
		public Color DesignBorderColor { get; set; }
		public Border LeftBorder { get; set; }
		public Border TopBorder { get; set; }
		public Border RightBorder { get; set; }
		public Border BottomBorder { get; set; }
		public ParameterCollection Parameters { get; set; } = new ParameterCollection();

		[XmlElement("ForeColor")]
		public string ForeColorHtml
		{
			get { return ColorTranslator.ToHtml(ForeColor); }
			set { ForeColor = ColorTranslator.FromHtml(value); }
		}

		[XmlElement("DesignBorderColor")]
		public string DesignBorderColorHtml
		{
			get { return ColorTranslator.ToHtml(DesignBorderColor); }
			set { DesignBorderColor = ColorTranslator.FromHtml(value); }
		}

		public event EventHandler MouseEnter;
		public event EventHandler MouseLeave;
		public event EventHandler Click;

		internal void OnMouseEnter()
		{
			if (MouseEnter != null)
				MouseEnter(this, EventArgs.Empty);
		}

		internal void OnMouseLeave()
		{
			if (MouseLeave != null)
				MouseLeave(this, EventArgs.Empty);
		}

		internal void OnClick()
		{
			if (Click != null)
				Click(this, EventArgs.Empty);
		}

		/// <summary>
		/// The size in points that this element takes.
		/// </summary>
		internal abstract SizeF Measure();

		internal abstract void Draw(Canvas canvas, RectangleF bounds, Page page);

		/// <summary>
		/// Writes what is inside this element's box as HTML.
		/// </summary>
		internal abstract void Html(HtmlWriter html, RectangleF bounds, Page page);

		internal virtual IEnumerable<RectElement> Children
		{
			get { return new RectElement[0]; }
		}

		internal void Paint(Canvas canvas, RectangleF bounds, Page page)
		{
			Draw(canvas, bounds, page);
			Border.Draw(canvas, bounds, LeftBorder, TopBorder, RightBorder, BottomBorder);
		}

		internal static DocObject Find(IEnumerable<RectElement> elements, string id)
		{
			foreach (RectElement element in elements)
			{
				DocObject found = element.Id == id ? element : Find(element.Children, id);
				if (found != null)
					return found;
			}
			return null;
		}
	}

	/// <summary>
	/// A line of text; its width grows to fit the text and its height follows the text.
	/// </summary>
	public class TextRectElement : RectElement
	{
		public TextRectElement() : this("", DocumentUnit.Document, 0, 0)
		{
		}

		public TextRectElement(string text, DocumentUnit unit, float x, float y) : this(text, unit, x, y, 0)
		{
		}

		public TextRectElement(string text, DocumentUnit unit, Font font) : this(text, unit, 0, 0, 0, font)
		{
		}

		public TextRectElement(string text, DocumentUnit unit, float x, float y, float width) : this(text, unit, x, y, width, DefaultFont)
		{
		}

		public TextRectElement(string text, DocumentUnit unit, float x, float y, float width, Font font) : base(unit, x, y, width, 0)
		{
			Text = text;
			Font = font;
		}

		public string Text { get; set; }
		[XmlIgnore]
		public Font Font { get; set; }
		public StringAlignment HorizontalAlignment { get; set; }

		[XmlElement("Font")]
		public string FontText
		{
			get { return TypeDescriptor.GetConverter(typeof(Font)).ConvertToInvariantString(Font); }
			set { Font = (Font)TypeDescriptor.GetConverter(typeof(Font)).ConvertFromInvariantString(value); }
		}

		/// <summary>
		/// The text shown on this page; null while measuring.
		/// </summary>
		internal virtual string GetText(Page page)
		{
			return Text;
		}

		internal override SizeF Measure()
		{
			SizeF size = Canvas.MeasureText(GetText(null), Font);
			return new SizeF(Math.Max(Document.Points(Unit, Width), size.Width), Math.Max(Document.Points(Unit, Height), size.Height));
		}

		internal override void Draw(Canvas canvas, RectangleF bounds, Page page)
		{
			canvas.Text(GetText(page), Font, ForeColor, bounds, HorizontalAlignment);
		}

		internal override void Html(HtmlWriter html, RectangleF bounds, Page page)
		{
			html.Text(GetText(page), Font, ForeColor, HorizontalAlignment);
		}
	}

	/// <summary>
	/// The number of the page it is drawn on, from 1.
	/// </summary>
	public class PageNumAutoField : TextRectElement
	{
		public PageNumAutoField()
		{
		}

		public PageNumAutoField(DocumentUnit unit, float x, float y, float width, float height) : base("", unit, x, y, width)
		{
			Height = height;
		}

		internal override string GetText(Page page)
		{
			return page == null ? "0" : (page.Index + 1).ToString();
		}
	}

	/// <summary>
	/// The number of pages of the document.
	/// </summary>
	public class PageCountAutoField : TextRectElement
	{
		public PageCountAutoField()
		{
		}

		public PageCountAutoField(DocumentUnit unit, float x, float y, float width, float height) : base("", unit, x, y, width)
		{
			Height = height;
		}

		internal override string GetText(Page page)
		{
			return page == null ? "0" : page.Count.ToString();
		}
	}

	/// <summary>
	/// The date and time when the page is drawn, in CustomFormat.
	/// </summary>
	public class DateTimeAutoField : TextRectElement
	{
		public DateTimeAutoField()
		{
		}

		public DateTimeAutoField(DocumentUnit unit, float x, float y, float width, float height) : base("", unit, x, y, width)
		{
			Height = height;
		}

		public string CustomFormat { get; set; }

		internal override string GetText(Page page)
		{
			return DateTime.Now.ToString(CustomFormat);
		}
	}

	/// <summary>
	/// An image: its bytes as given, drawn scaled into its rectangle.
	/// </summary>
	public class ImageRectElement : RectElement
	{
		public ImageRectElement()
		{
		}

		public ImageRectElement(byte[] data, DocumentUnit unit, float x, float y, float width, float height) : base(unit, x, y, width, height)
		{
			Data = data;
		}

		public byte[] Data { get; set; }

		internal override SizeF Measure()
		{
			return new SizeF(Document.Points(Unit, Width), Document.Points(Unit, Height));
		}

		internal override void Draw(Canvas canvas, RectangleF bounds, Page page)
		{
			canvas.Image(Data, bounds);
		}

		internal override void Html(HtmlWriter html, RectangleF bounds, Page page)
		{
			html.Image(Data);
		}
	}

	/// <summary>
	/// One side's border line; its width is in points.
	/// </summary>
	public class Border
	{
		public Border()
		{
		}

		public Border(Color color, float width)
		{
			Color = color;
			Width = width;
		}

		[XmlIgnore]
		public Color Color { get; set; }
		public float Width { get; set; }

		[XmlElement("Color")]
		public string ColorHtml
		{
			get { return ColorTranslator.ToHtml(Color); }
			set { Color = ColorTranslator.FromHtml(value); }
		}

		internal static void Draw(Canvas canvas, RectangleF r, Border left, Border top, Border right, Border bottom)
		{
			if (left != null)
				canvas.Line(left.Color, left.Width, r.Left, r.Top, r.Left, r.Bottom);
			if (top != null)
				canvas.Line(top.Color, top.Width, r.Left, r.Top, r.Right, r.Top);
			if (right != null)
				canvas.Line(right.Color, right.Width, r.Right, r.Top, r.Right, r.Bottom);
			if (bottom != null)
				canvas.Line(bottom.Color, bottom.Width, r.Left, r.Bottom, r.Right, r.Bottom);
		}
	}

	/// <summary>
	/// A named value that an element carries.
	/// </summary>
	public class SimpleParameter
	{
		public SimpleParameter()
		{
		}

		public SimpleParameter(string name, object value)
		{
			Name = name;
			Value = value;
		}

		public string Name { get; set; }
		public object Value { get; set; }
	}

	/// <summary>
	/// An element's parameters, found by name.
	/// </summary>
	public class ParameterCollection : List<SimpleParameter>
	{
		public SimpleParameter this[string name]
		{
			get { return Find(delegate(SimpleParameter p) { return p.Name == name; }); }
		}
	}
}
