// Stand-in for the document library that the four example programs import, written from their calls:
// the conversion of a document to HTML and, through PDFsharp, to PDF.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Text;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace Mocosh.Documents
{
	public static class DocumentConvert
	{
		/// <summary>
		/// The body of every page as HTML; images gets the image files that it refers to, each under
		/// imageFolder.
		/// </summary>
		public static string ToHtml(Document document, string imageFolder, ref HtmlImage[] images)
		{
			HtmlWriter html = new HtmlWriter(imageFolder);
			foreach (Page page in document.Pages)
				html.Page(page);
			images = html.Images.ToArray();
			return html.ToString();
		}

		/// <summary>
		/// Writes one PDF page per document page.
		/// </summary>
		public static void ToPdf(Document document, string path)
		{
			if (GlobalFontSettings.FontResolver == null)
				GlobalFontSettings.FontResolver = new FontResolver();
			using (PdfDocument pdf = new PdfDocument())
			{
				foreach (Page page in document.Pages)
				{
					PdfPage pdfPage = pdf.AddPage();
					pdfPage.Width = XUnit.FromPoint(page.Size.Width);
					pdfPage.Height = XUnit.FromPoint(page.Size.Height);
					using (XGraphics graphics = XGraphics.FromPdfPage(pdfPage))
						page.Draw(new PdfCanvas(graphics));
				}
				pdf.Save(path);
			}
		}
	}

	/// <summary>
	/// An image file that the HTML refers to.
	/// </summary>
	public class HtmlImage
	{
		internal HtmlImage(string path, byte[] imageRaw)
		{
			Path = path;
			ImageRaw = imageRaw;
		}

		public string Path { get; private set; }
		public byte[] ImageRaw { get; private set; }
	}

	/// <summary>
	/// Writes pages as HTML: one block per page, each element placed where the layout put it.
	/// </summary>
	internal class HtmlWriter
	{
		readonly StringBuilder html = new StringBuilder();
		readonly string imageFolder;
		internal readonly List<HtmlImage> Images = new List<HtmlImage>();

		internal HtmlWriter(string imageFolder)
		{
			this.imageFolder = imageFolder;
		}

		public override string ToString()
		{
			return html.ToString();
		}

		internal void Page(Page page)
		{
			Append("<div style=\"position:relative;margin:10px;border:1px solid gray;background:white;overflow:hidden;width:{0}pt;height:{1}pt\">", page.Size.Width, page.Size.Height);
			foreach (RectElement element in page.Items)
				Element(element, element.Bounds, page);
			html.Append("</div>");
		}

		void Element(RectElement element, RectangleF r, Page page)
		{
			Append("<div style=\"position:absolute;left:{0}pt;top:{1}pt;width:{2}pt;height:{3}pt;{4}\">", r.X, r.Y, r.Width, r.Height, Borders(element.LeftBorder, element.TopBorder, element.RightBorder, element.BottomBorder));
			element.Html(this, r, page);
			html.Append("</div>");
		}

		internal void Text(string text, Font font, Color color, StringAlignment alignment)
		{
			Append("<div style=\"font-family:'{0}';font-size:{1}pt;color:{2};text-align:{3};white-space:nowrap;{4}{5}{6}\">{7}</div>", font.Name, font.SizeInPoints, ColorTranslator.ToHtml(color),
				new string[] { "left", "center", "right" }[(int)alignment], font.Bold ? "font-weight:bold;" : "", font.Italic ? "font-style:italic;" : "",
				font.Underline ? "text-decoration:underline;" : "", WebUtility.HtmlEncode(text));
		}

		internal void Image(byte[] data)
		{
			string extension = data[0] == 0x89 ? ".png" : data[0] == 'G' ? ".gif" : data[0] == 'B' ? ".bmp" : ".jpg";
			HtmlImage image = new HtmlImage(imageFolder + "image" + (Images.Count + 1) + extension, data);
			Images.Add(image);
			Append("<img src=\"{0}\" style=\"width:100%;height:100%\">", WebUtility.HtmlEncode(image.Path));
		}

		internal void Table(TableRectElement table, Page page)
		{
			StringBuilder columns = new StringBuilder();
			float total = 0;
			foreach (float width in table.ColumnWidths)
			{
				total += width;
				columns.AppendFormat(CultureInfo.InvariantCulture, "<col style=\"width:{0}pt\">", width);
			}
			Append("<table style=\"border-collapse:collapse;table-layout:fixed;width:{0}pt\"><colgroup>{1}</colgroup><thead>", total, columns);
			for (int row = 0; row < table.Rows.Count; row++)
			{
				if (row == table.HeaderRowsCount)
					html.Append("</thead><tbody>");
				Color back = table.Rows[row].BackColor;
				html.Append(back.IsEmpty ? "<tr>" : "<tr style=\"background:" + ColorTranslator.ToHtml(back) + "\">");
				foreach (int[] span in table.Spans())
					if (span[0] == row)
					{
						Cell cell = table[row, span[1]];
						RectangleF r = table.CellBounds(span);
						Append("<td colspan=\"{0}\" style=\"position:relative;padding:0;vertical-align:top;height:{1}pt;{2}\">", span[2], r.Height,
							Borders(cell.LeftBorder, cell.TopBorder, cell.RightBorder, cell.BottomBorder));
						if (cell.Value != null)
						{
							RectangleF content = cell.Value.Bounds;
							content.Offset(-r.X, -r.Y);
							Element(cell.Value, content, page);
						}
						html.Append("</td>");
					}
				html.Append("</tr>");
			}
			html.Append(table.HeaderRowsCount < table.Rows.Count ? "</tbody></table>" : "</thead></table>");
		}

		static string Borders(Border left, Border top, Border right, Border bottom)
		{
			StringBuilder css = new StringBuilder();
			string[] sides = { "left", "top", "right", "bottom" };
			Border[] borders = { left, top, right, bottom };
			for (int i = 0; i < 4; i++)
				if (borders[i] != null)
					css.Append(string.Format(CultureInfo.InvariantCulture, "border-{0}:{1}pt solid {2};", sides[i], borders[i].Width, ColorTranslator.ToHtml(borders[i].Color)));
			return css.ToString();
		}

		void Append(string format, params object[] args)
		{
			html.AppendFormat(CultureInfo.InvariantCulture, format, args);
		}
	}
}
