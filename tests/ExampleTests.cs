/*
 * Drives the four example programs through the private click handlers of their forms, the way
 * their buttons would, and then checks the document each one builds, its layout, printing, HTML,
 * XML and PDF output, and its editing and mouse behaviour. The helpers reach the private form
 * field docViewer1 and the non-public handlers by reflection, and each handler call is followed by
 * a read of the viewer's current Document. Parallel test runs are turned off for the assembly, so
 * only one test runs at a time.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Mocosh.Documents;
using Mocosh.Documents.Design;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// The four example programs, each through its form's own handlers, as its buttons call them.
	/// </summary>
	public class ExampleTests
	{
		/// <summary>
		/// Reads a private instance field by name; a wrong name gives a null field, and GetValue on
		/// it throws.
		/// </summary>
		static object Field(Form form, string name)
		{
			return form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		static void Call(object target, string method, params object[] args)
		{
			// Finds and runs a non-public instance method, which is how the protected viewer
			// methods are reached too.
			target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
		}

		static Document Click(Form form, string handler)
		{
			// Handlers take (sender, EventArgs); the sender is null because none of them is
			// expected to read it.
			Call(form, handler, null, EventArgs.Empty);
			// The document is read after the handler runs, so it is whatever the handler left in
			// the viewer.
			return ((DocViewer)Field(form, "docViewer1")).Document;
		}

		static string[] Texts(Page page)
		{
			// GetText(page) rather than Text, so the page number and count fields show their
			// page's values, such as "1" for the first page.
			return page.Items.OfType<TextRectElement>().Select(t => t.GetText(page)).ToArray();
		}

		static Document ClickCreateDocumentSteps(Form form)
		{
			// The order matters: each step changes the document the form already holds, so the
			// table must be added before it is filled.
			foreach (string handler in new[] { "btnCreate_Click", "btnChangeText_Click", "btnAddTable_Click", "btnFillTable_Click" })
				Click(form, handler);
			return Click(form, "btnAddImage_Click");
		}

		/// <summary>
		/// Paper sizes are in hundredths of an inch and a point is 1/72 inch, so ×0.72 gives
		/// points: 827 × 0.72 = 595.44 wide. Items 1 to 3 must lie left to right without
		/// overlapping, and the outer table's first row must be taller than the nested table it
		/// holds, because the cell padding adds to that height.
		/// </summary>
		[Fact]
		public void AutoFields_CreateDocument_LaysOutOneA5LandscapePage()
		{
			Document document = Click(new AutoFields.Form1(), "btnCreateDocument_Click");
			Page page = Assert.Single(document.Pages);
			Assert.Equal(new SizeF(827 * 0.72f, 583 * 0.72f), page.Size);
			Assert.Equal(new[] { DateTime.Now.ToString("D"), "1", "of", "1" }, Texts(page));
			Assert.True(page.Items[1].Bounds.Right <= page.Items[2].Bounds.Left && page.Items[2].Bounds.Right <= page.Items[3].Bounds.Left);
			TableRectElement table = (TableRectElement)page.Items[4];
			Assert.True(table.Bounds.Width >= 5 * 72 && table.Bounds.Right < page.Size.Width);
			Assert.Equal(2, table[0, 1].ColSpan);
			Assert.Equal("Merged Cells", ((TextRectElement)table[0, 1].Value).Text);
			TableRectElement nested = (TableRectElement)table[0, 3].Value;
			Assert.Equal(new[] { 3, 4 }, new[] { nested.Columns.Count, nested.Rows.Count });
			Assert.True(table.RowHeights[0] > nested.Measure().Height && table.ColumnWidths[0] > table.ColumnWidths[1]);
		}

		/// <summary>
		/// PreviewPrintController records the pages instead of sending them to a printer. Taking
		/// the smaller and the larger side makes the check hold whichever way the paper is turned.
		/// </summary>
		[Fact]
		public void AutoFields_Print_GivesEachPageItsPaper()
		{
			AutoFields.Form1 form = new AutoFields.Form1();
			Click(form, "btnCreateDocument_Click");
			PrintDocument printDocument = (PrintDocument)Field(form, "printDocument1");
			PreviewPrintController preview = new PreviewPrintController();
			printDocument.PrintController = preview;
			Click(form, "btnPrint_Click");
			PreviewPageInfo info = Assert.Single(preview.GetPreviewPageInfo());
			Assert.Equal(new Size(583, 827), new Size(Math.Min(info.PhysicalSize.Width, info.PhysicalSize.Height), Math.Max(info.PhysicalSize.Width, info.PhysicalSize.Height)));
		}

		/// <summary>
		/// Each text is checked as the whole content of a div. The AutoFields document has no
		/// image, so the images array comes back empty.
		/// </summary>
		[Fact]
		public void AutoFields_ToHtml_HoldsTheMergedCellAndThePageFields()
		{
			HtmlImage[] images = null;
			string html = DocumentConvert.ToHtml(Click(new AutoFields.Form1(), "btnCreateDocument_Click"), "a.files\\", ref images);
			Assert.Empty(images);
			Assert.Contains("colspan=\"2\"", html);
			Assert.Contains("<thead><tr style=\"background:Silver\">", html);
			foreach (string text in new[] { DateTime.Now.ToString("D"), "Merged Cells", "1", "of" })
				Assert.Contains(">" + text + "</div>", html);
		}

		/// <summary>
		/// Bounds are set only by layout, so equal Bounds mean the document that was read back lays
		/// out the same. The text that is not XML must make ReadFromXmlFile throw
		/// InvalidOperationException.
		/// </summary>
		[Fact]
		public void AutoFields_SaveAndOpen_GiveBackTheSameDocument()
		{
			Document document = Click(new AutoFields.Form1(), "btnCreateDocument_Click");
			string path = Path.GetTempFileName();
			document.WriteToXmlFile(path, System.Text.Encoding.UTF8);
			Document read = Document.ReadFromXmlFile(path);
			Page page = Assert.Single(read.Pages);
			Assert.Equal(Texts(document.Pages[0]), Texts(page));
			Assert.Equal(document.Pages[0].Items.Select(e => e.Bounds), page.Items.Select(e => e.Bounds));
			TableRectElement table = (TableRectElement)page.Items[4];
			Assert.Equal(Color.Silver, table.Rows[0].BackColor);
			Assert.Equal(2, table[0, 1].ColSpan);
			Assert.Equal(StringAlignment.Center, ((TextRectElement)table[0, 1].Value).HorizontalAlignment);
			Assert.Equal(0.25f, ((TableRectElement)table[0, 3].Value)[3, 2].BottomBorder.Width);
			File.WriteAllText(path, "not a document");
			Assert.Throws<InvalidOperationException>(() => Document.ReadFromXmlFile(path));
		}

		/// <summary>
		/// The Column widths stay as they were set, but Measure makes the last column the table
		/// Width minus the others, so 10 holds only if Width is 180 = 20 + 40 + 50 + 60 + 10. Since
		/// the table is still empty at that point, ColumnWidths[4] is just 10 document units in
		/// points. The later checks use this same table object after the fill and image steps.
		/// </summary>
		[Fact]
		public void CreateDocument_Steps_BuildTheDocument()
		{
			CreateDocument.Form1 form = new CreateDocument.Form1();
			Document document = Click(form, "btnCreate_Click");
			Assert.Equal("This is the TextRectElement", ((TextRectElement)document.FindElement("MyText")).Text);
			Assert.Equal("This is a changed text", ((TextRectElement)Click(form, "btnChangeText_Click").FindElement("MyText")).Text);
			Assert.Equal(new SizeF(827 * 0.72f, 1169 * 0.72f), Assert.Single(Click(form, "btnAddTable_Click").Pages).Size);
			TableRectElement table = (TableRectElement)document.FindElement("MyTable");
			Assert.Equal(new[] { 20f, 40, 50, 60, 10 }, table.Columns.Select(c => c.Width));
			Assert.Equal(Document.Points(DocumentUnit.Document, 10), table.ColumnWidths[4], 3);
			Click(form, "btnFillTable_Click");
			Assert.Equal("Cell 2 3", ((TextRectElement)table[2, 3].Value).Text);
			Click(form, "btnAddImage_Click");
			ImageRectElement image = (ImageRectElement)document.Sections[0].Regions[1].RectElements[0];
			Stream stream = typeof(CreateDocument.Form1).Assembly.GetManifestResourceStream("CreateDocument.Image.jpg");
			Assert.Equal(stream.Length, image.Data.Length);
			Assert.Equal(table.Bounds.Bottom + Document.Points(DocumentUnit.Document, 5), image.Bounds.Top, 3);
		}

		/// <summary>
		/// The image file name is the given folder plus image1.jpg. A JPEG's bytes start with 0xFF.
		/// </summary>
		[Fact]
		public void CreateDocument_ToHtml_WritesTheImageFile()
		{
			HtmlImage[] images = null;
			string html = DocumentConvert.ToHtml(ClickCreateDocumentSteps(new CreateDocument.Form1()), "b.files\\", ref images);
			HtmlImage image = Assert.Single(images);
			Assert.Equal("b.files\\image1.jpg", image.Path);
			Assert.Equal(0xFF, image.ImageRaw[0]);
			Assert.Contains("<img src=\"b.files\\image1.jpg\"", html);
			Assert.Contains(">Cell 3 4</div>", html);
		}

		/// <summary>
		/// pdftotext must be on the path; with "-" it writes the text to standard output and ends
		/// each page with a form feed, so exactly one '\f' means one page.
		/// </summary>
		[Fact]
		public void CreateDocument_ToPdf_WritesOnePageWithItsText()
		{
			string path = Path.GetTempFileName();
			DocumentConvert.ToPdf(ClickCreateDocumentSteps(new CreateDocument.Form1()), path);
			Process process = Process.Start(new ProcessStartInfo("pdftotext", path + " -") { UseShellExecute = false, RedirectStandardOutput = true });
			string text = process.StandardOutput.ReadToEnd();
			Assert.Equal(1, text.Count(c => c == '\f'));
			Assert.Contains("This is a changed text", text);
			Assert.Contains("Cell 3 4", text);
		}

		/// <summary>
		/// Show creates the controls, so the editor buttons exist. The viewer draws at a 10-pixel
		/// offset and ×96/72 turns points into pixels, which places the first button right of the
		/// text and the second left of the date. Cancel must leave the text as it was and remove
		/// the editor; OK stores the input and colours the design border blue.
		/// </summary>
		[Fact]
		public void EditorControl_Editors_ChangeTheTextAndTheDate()
		{
			EditorControl_Example.Form1 form = new EditorControl_Example.Form1();
			form.Show();
			DocViewer viewer = (DocViewer)Field(form, "docViewer1");
			TextRectElement text = (TextRectElement)viewer.Document.Sections[0].Regions[0].RectElements[0];
			TextRectElement date = (TextRectElement)viewer.Document.Sections[0].Regions[0].RectElements[1];
			Click(form, "btnCreateEditors_Click");
			Button[] buttons = viewer.Controls.OfType<Button>().ToArray();
			Assert.Equal(2, buttons.Length);
			Assert.NotEqual(buttons[0].BackColor, buttons[1].BackColor);
			Assert.True(buttons[0].Left > 10 + text.Bounds.Right * 96 / 72 && buttons[1].Right < 10 + date.Bounds.Left * 96 / 72);

			buttons[0].PerformClick();
			TextEditControl textEditor = viewer.Controls.OfType<TextEditControl>().Single();
			Assert.Equal("Editing Text", textEditor.InputText);
			textEditor.InputText = "Cancelled";
			textEditor.Controls.OfType<Button>().Single(b => b.Text == "Cancel").PerformClick();
			Assert.Equal("Editing Text", text.Text);
			Assert.Empty(viewer.Controls.OfType<TextEditControl>());
			viewer.Controls.OfType<Button>().First().PerformClick();
			textEditor = viewer.Controls.OfType<TextEditControl>().Single();
			textEditor.InputText = "Edited";
			textEditor.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
			Assert.Equal("Edited", text.Text);
			Assert.Equal(Color.Blue, text.DesignBorderColor);

			viewer.Controls.OfType<Button>().Last().PerformClick();
			DateEditControl dateEditor = viewer.Controls.OfType<DateEditControl>().Single();
			dateEditor.Value = DateTime.Today.AddDays(3);
			dateEditor.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
			Assert.Equal(DateTime.Today.AddDays(3).ToString("d"), date.Text);
			Assert.Equal(DateTime.Today.AddDays(3), date.Parameters["Date"].Value);

			Click(form, "btnHideEditors_Click");
			Assert.Empty(viewer.Controls.OfType<Button>());
			Click(form, "btnShowEditors_Click");
			Assert.Equal(2, viewer.Controls.OfType<Button>().Count());
			form.Close();
		}

		/// <summary>
		/// The point "on" is the text's top left turned into pixels, plus the 10-pixel offset, plus
		/// 5 pixels inside the element. Moving to (1,1) leaves the element and turns the text blue.
		/// After ReadOnly is set, moving back onto it must not turn it red again.
		/// </summary>
		[Fact]
		public void MouseEvents_MouseOverAndClick_ChangeTheText()
		{
			MouseEvents.Form1 form = new MouseEvents.Form1();
			form.Show();
			DocViewer viewer = (DocViewer)Field(form, "docViewer1");
			TextRectElement text = (TextRectElement)viewer.Document.Sections[0].Regions[0].RectElements[0];
			Assert.Equal("Click this Text", text.Text);
			Assert.Equal(new Font("Arial", 10, FontStyle.Underline), text.Font);
			Point on = new Point(10 + (int)(text.Bounds.X * 96 / 72) + 5, 10 + (int)(text.Bounds.Y * 96 / 72) + 5);
			Call(viewer, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, on.X, on.Y, 0));
			Assert.Equal(Color.Red, text.ForeColor);
			Call(viewer, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 1, 1, 0));
			Assert.Equal(Color.Blue, text.ForeColor);
			Call(viewer, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, on.X, on.Y, 0));
			Assert.True(DateTime.Now - DateTime.Parse(text.Text) < TimeSpan.FromMinutes(1));
			viewer.ReadOnly = true;
			Call(viewer, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, on.X, on.Y, 0));
			Assert.Equal(Color.Blue, text.ForeColor);
			form.Close();
		}
	}
}
