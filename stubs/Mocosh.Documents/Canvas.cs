// Stand-in for the document library that the four example programs import, written from their calls:
// the one drawing path of the elements, with a GDI+ side (viewer, printer) and a PDFsharp side (PDF).
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Fonts;

namespace Mocosh.Documents
{
	/// <summary>
	/// What the elements draw with, in points from the page's top left.
	/// </summary>
	internal abstract class Canvas
	{
		static readonly Graphics measure = Graphics.FromImage(new Bitmap(1, 1));

		internal static SizeF MeasureText(string text, Font font)
		{
			lock (measure)
			{
				measure.PageUnit = GraphicsUnit.Point;
				return measure.MeasureString(text, font);
			}
		}

		internal abstract void Fill(Color color, RectangleF r);
		internal abstract void Line(Color color, float width, float x1, float y1, float x2, float y2);
		internal abstract void Text(string text, Font font, Color color, RectangleF r, StringAlignment alignment);
		internal abstract void Image(byte[] data, RectangleF r);
	}

	/// <summary>
	/// Draws onto a GDI+ surface in points. libgdiplus places text right only so: on a printer's
	/// surface under the page unit point; on a screen or a bitmap under a scale over pixels, with
	/// fonts in world units.
	/// </summary>
	internal class GdiCanvas : Canvas
	{
		readonly Graphics graphics;
		readonly bool printer;

		/// <summary>
		/// Puts the page's top left at x, y: points on a printer, pixels else.
		/// </summary>
		internal GdiCanvas(Graphics graphics, float x, float y, bool printer)
		{
			this.graphics = graphics;
			this.printer = printer;
			graphics.ResetTransform();
			graphics.PageUnit = printer ? GraphicsUnit.Point : GraphicsUnit.Pixel;
			graphics.TranslateTransform(x, y);
			if (!printer)
				graphics.ScaleTransform(graphics.DpiX / 72, graphics.DpiY / 72);
		}

		internal override void Fill(Color color, RectangleF r)
		{
			using (Brush brush = new SolidBrush(color))
				graphics.FillRectangle(brush, r);
		}

		internal override void Line(Color color, float width, float x1, float y1, float x2, float y2)
		{
			using (Pen pen = new Pen(color, width))
				graphics.DrawLine(pen, x1, y1, x2, y2);
		}

		internal override void Text(string text, Font font, Color color, RectangleF r, StringAlignment alignment)
		{
			using (Brush brush = new SolidBrush(color))
			using (Font world = printer ? null : new Font(font.FontFamily, font.SizeInPoints, font.Style, GraphicsUnit.World))
			using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
			{
				format.Alignment = alignment;
				graphics.DrawString(text, world ?? font, brush, r, format);
			}
		}

		internal override void Image(byte[] data, RectangleF r)
		{
			using (Image image = System.Drawing.Image.FromStream(new MemoryStream(data)))
				graphics.DrawImage(image, r);
		}
	}

	/// <summary>
	/// Draws onto a PDFsharp page.
	/// </summary>
	internal class PdfCanvas : Canvas
	{
		readonly XGraphics graphics;

		internal PdfCanvas(XGraphics graphics)
		{
			this.graphics = graphics;
		}

		internal override void Fill(Color color, RectangleF r)
		{
			graphics.DrawRectangle(new XSolidBrush(XColor.FromArgb(color.ToArgb())), r.X, r.Y, r.Width, r.Height);
		}

		internal override void Line(Color color, float width, float x1, float y1, float x2, float y2)
		{
			graphics.DrawLine(new XPen(XColor.FromArgb(color.ToArgb()), width), x1, y1, x2, y2);
		}

		internal override void Text(string text, Font font, Color color, RectangleF r, StringAlignment alignment)
		{
			XStringFormat format = new XStringFormat();
			format.Alignment = (XStringAlignment)alignment;
			format.LineAlignment = XLineAlignment.Near;
			XFont pdfFont = new XFont(font.Name, font.SizeInPoints, (XFontStyleEx)font.Style);
			graphics.DrawString(text, pdfFont, new XSolidBrush(XColor.FromArgb(color.ToArgb())), new XRect(r.X, r.Y, r.Width, r.Height), format);
		}

		internal override void Image(byte[] data, RectangleF r)
		{
			using (XImage image = XImage.FromStream(new MemoryStream(data)))
				graphics.DrawImage(image, r.X, r.Y, r.Width, r.Height);
		}
	}

	/// <summary>
	/// Finds PDFsharp's font files through fontconfig: a face name is the file's path.
	/// </summary>
	internal class FontResolver : IFontResolver
	{
		public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
		{
			string pattern = familyName + (bold ? ":bold" : "") + (italic ? ":italic" : "");
			ProcessStartInfo start = new ProcessStartInfo("fc-match", "-f \"%{file}\" \"" + pattern + "\"");
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			using (Process process = Process.Start(start))
				return new FontResolverInfo(process.StandardOutput.ReadToEnd());
		}

		public byte[] GetFont(string faceName)
		{
			return File.ReadAllBytes(faceName);
		}
	}
}
