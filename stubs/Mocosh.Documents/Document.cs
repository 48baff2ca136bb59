// Stand-in for the document library that the four example programs import, written from their calls:
// the document, its sections, regions and pages, the layout of the pages, and the .mdoc (XML) files.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Mocosh.Documents
{
	/// <summary>
	/// The unit that an element keeps its numbers in. Document is the library's own unit, the millimetre.
	/// </summary>
	public enum DocumentUnit
	{
		Document,
		Inch,
		Millimeter
	}

	/// <summary>
	/// A document: sections that are laid out into pages.
	/// </summary>
	public class Document
	{
		/// <summary>
		/// Ten millimetres in points: every margin but the left one, and the left one by default.
		/// </summary>
		internal const float Margin = 720 / 25.4f;

		/// <summary>
		/// Raised by Update() on an element or region, so that the viewers lay out again and repaint.
		/// </summary>
		internal static event EventHandler Updated;

		public List<Section> Sections { get; set; } = new List<Section>();

		/// <summary>
		/// The pages, laid out anew from the sections at each call.
		/// </summary>
		[XmlIgnore]
		public List<Page> Pages
		{
			get
			{
				List<Page> pages = new List<Page>();
				foreach (Section section in Sections)
					section.Layout(pages);
				foreach (Page page in pages)
					page.Count = pages.Count;
				return pages;
			}
		}

		/// <summary>
		/// The first region or element with this Id: sections in order, each one's header, regions
		/// and footer, the elements with their table cells and nested tables. Null when there is none.
		/// </summary>
		public DocObject FindElement(string id)
		{
			foreach (Section section in Sections)
				foreach (DocRegion region in section.Bands())
				{
					DocObject found = region.Id == id ? region : RectElement.Find(region.RectElements, id);
					if (found != null)
						return found;
				}
			return null;
		}

		public void WriteToXmlFile(string path, Encoding encoding)
		{
			using (StreamWriter writer = new StreamWriter(path, false, encoding))
				new XmlSerializer(typeof(Document)).Serialize(writer, this);
		}

		public static Document ReadFromXmlFile(string path)
		{
			using (StreamReader reader = new StreamReader(path))
				return (Document)new XmlSerializer(typeof(Document)).Deserialize(reader);
		}

		internal static float Points(DocumentUnit unit, float value)
		{
			return value * (unit == DocumentUnit.Inch ? 72 : 72 / 25.4f);
		}

		internal static void OnUpdated()
		{
			if (Updated != null)
				Updated(null, EventArgs.Empty);
		}
	}

	/// <summary>
	/// A region or an element: what FindElement finds and what Update() lays out again.
	/// </summary>
	public abstract class DocObject
	{
		public string Id { get; set; }

		public void Update()
		{
			Document.OnUpdated();
		}
	}

	/// <summary>
	/// The paper of a section, its size in hundredths of an inch as System.Drawing's PaperSize.
	/// </summary>
	public class SectionPageSettings
	{
		public SectionPageSettings()
		{
		}

		public SectionPageSettings(string name, PaperKind kind, bool landscape, int width, int height)
		{
			Name = name;
			Kind = kind;
			Landscape = landscape;
			Width = width;
			Height = height;
		}

		public string Name { get; set; }
		public PaperKind Kind { get; set; }
		public bool Landscape { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }
	}

	/// <summary>
	/// A section: its paper, header and footer, and the regions that run down its pages.
	/// </summary>
	public class Section
	{
		public Section() : this(DocumentUnit.Document)
		{
		}

		public Section(DocumentUnit unit) : this(unit, null)
		{
		}

		public Section(DocumentUnit unit, SectionPageSettings pageSettings)
		{
			Unit = unit;
			PageSettings = pageSettings;
			MarginLeft = Document.Margin / Document.Points(unit, 1);
			Header = new DocRegion(unit);
			Footer = new DocRegion(unit);
		}

		public DocumentUnit Unit { get; set; }
		public SectionPageSettings PageSettings { get; set; }
		public float MarginLeft { get; set; }
		public DocRegion Header { get; set; }
		public DocRegion Footer { get; set; }
		public List<DocRegion> Regions { get; set; } = new List<DocRegion>();

		/// <summary>
		/// The page settings, else A4 portrait.
		/// </summary>
		internal SectionPageSettings Paper
		{
			get { return PageSettings ?? new SectionPageSettings("A4", PaperKind.A4, false, 827, 1169); }
		}

		internal IEnumerable<DocRegion> Bands()
		{
			yield return Header;
			foreach (DocRegion region in Regions)
				yield return region;
			yield return Footer;
		}

		/// <summary>
		/// Adds this section's pages: the regions run down the body between header and footer,
		/// and a region that does not fit in what is left of a page starts the next one.
		/// </summary>
		internal void Layout(List<Page> pages)
		{
			SectionPageSettings paper = Paper;
			SizeF size = paper.Landscape ? new SizeF(paper.Height * 0.72f, paper.Width * 0.72f) : new SizeF(paper.Width * 0.72f, paper.Height * 0.72f);
			float left = Document.Points(Unit, MarginLeft);
			float footerTop = size.Height - Document.Margin - Footer.Measure();
			float top = Document.Margin + Header.Measure();
			float y = top;
			Page page = null;
			foreach (DocRegion region in Regions)
			{
				float marginTop = Document.Points(region.Unit, region.MarginTop);
				float height = region.Measure();
				if (page == null || (y > top && y + marginTop + height > footerTop))
				{
					page = NewPage(pages, size, left, footerTop);
					y = top;
				}
				y += marginTop;
				region.Place(page, left, y);
				y += height;
			}
			if (page == null)
				NewPage(pages, size, left, footerTop);
		}

		Page NewPage(List<Page> pages, SizeF size, float left, float footerTop)
		{
			Page page = new Page(this, size, pages.Count);
			pages.Add(page);
			Header.Place(page, left, Document.Margin);
			Footer.Place(page, left, footerTop);
			return page;
		}
	}

	/// <summary>
	/// A region of a section's body, or its header or footer band: elements placed from its top left.
	/// </summary>
	public class DocRegion : DocObject
	{
		public DocRegion() : this(DocumentUnit.Document)
		{
		}

		public DocRegion(DocumentUnit unit)
		{
			Unit = unit;
		}

		public DocumentUnit Unit { get; set; }
		public float MarginTop { get; set; }
		public List<RectElement> RectElements { get; set; } = new List<RectElement>();

		/// <summary>
		/// Measures the elements into the size of their Bounds and gives the region's height.
		/// </summary>
		internal float Measure()
		{
			float height = 0;
			foreach (RectElement element in RectElements)
			{
				element.Bounds.Size = element.Measure();
				height = Math.Max(height, Document.Points(element.Unit, element.Y) + element.Bounds.Height);
			}
			return height;
		}

		/// <summary>
		/// Puts the measured elements on the page, from the region's top left at left, top.
		/// </summary>
		internal void Place(Page page, float left, float top)
		{
			foreach (RectElement element in RectElements)
			{
				element.Bounds.Location = new PointF(left + Document.Points(element.Unit, element.X), top + Document.Points(element.Unit, element.Y));
				page.Items.Add(element);
			}
		}
	}

	/// <summary>
	/// A laid-out page: its size in points and the elements on it, each at its Bounds.
	/// </summary>
	public class Page
	{
		internal readonly Section Section;
		internal readonly SizeF Size;
		internal readonly int Index;
		internal int Count;
		internal readonly List<RectElement> Items = new List<RectElement>();

		internal Page(Section section, SizeF size, int index)
		{
			Section = section;
			Size = size;
			Index = index;
		}

		/// <summary>
		/// Gives the printer this page's paper.
		/// </summary>
		public void QueryPageSettings(QueryPageSettingsEventArgs e)
		{
			SectionPageSettings paper = Section.Paper;
			PaperSize size = new PaperSize(paper.Name, paper.Width, paper.Height);
			size.RawKind = (int)paper.Kind;
			e.PageSettings.PaperSize = size;
			e.PageSettings.Landscape = paper.Landscape;
		}

		/// <summary>
		/// Draws this page onto the printer's page; a real print is shifted by the printer's hard
		/// margins, so that page coordinates land on the sheet.
		/// </summary>
		public void PrintPage(PrintPageEventArgs e, bool isPreview)
		{
			if (isPreview)
				Draw(new GdiCanvas(e.Graphics, 0, 0, false));
			else
				Draw(new GdiCanvas(e.Graphics, -e.PageSettings.HardMarginX * 0.72f, -e.PageSettings.HardMarginY * 0.72f, true));
		}

		internal void Draw(Canvas canvas)
		{
			foreach (RectElement element in Items)
				element.Paint(canvas, element.Bounds, this);
		}
	}
}
