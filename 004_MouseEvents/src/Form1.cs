/*
 * Shows a window filled by a document viewer and, when the form loads, builds a one-section
 * document holding a single underlined text rectangle. Mouse-enter and mouse-leave handlers on
 * that rectangle recolor its text, and a click replaces it with the current time.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Mocosh.Documents;

namespace MouseEvents
{
	public class Form1 : Form
	{
		private Mocosh.Documents.DocViewer docViewer1;
		private Container components;

		public Form1()
		{
			this.components = null;
			this.InitializeComponent();
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// The viewer is created here with no document and as read-only; CreateDocument, run from
		/// the Load event, supplies both later.
		/// </summary>
		private void InitializeComponent()
		{
			this.docViewer1 = new Mocosh.Documents.DocViewer();
			this.SuspendLayout();
			this.docViewer1.Dock = DockStyle.Fill;
			this.docViewer1.Document = null;
			this.docViewer1.EditorsProvider = null;
			this.docViewer1.Location = new Point(0, 0);
			this.docViewer1.Name = "docViewer1";
			this.docViewer1.ReadOnly = true;
			this.docViewer1.Size = new Size(520, 430);
			this.docViewer1.TabIndex = 0;
			this.docViewer1.Text = "docViewer1";
			base.AutoScaleBaseSize = new Size(5, 13);
			base.ClientSize = new Size(520, 430);
			base.Controls.Add(this.docViewer1);
			base.Name = "Form1";
			this.Text = "Mouse Events Example";
			base.Load += new EventHandler(this.Form1_Load);
			this.ResumeLayout(false);
		}

		private static void Main()
		{
			Application.Run(new Form1());
		}

		private void Form1_Load(object sender, EventArgs e)
		{
			this.CreateDocument();
		}
		
		private void CreateDocument()
		{
			Document document = new Document();
			Section section = new Section();
			document.Sections.Add(section);

			DocRegion region = new DocRegion(DocumentUnit.Millimeter);
			section.Regions.Add(region);

			// The rectangle's numbers are in millimeters, the same unit as its region.
			TextRectElement textRect = new TextRectElement("Click this Text",
				DocumentUnit.Millimeter, 5, 5, 40);
			textRect.Font = new Font("Arial", 10, FontStyle.Underline, GraphicsUnit.Point);
			region.RectElements.Add(textRect);

			textRect.MouseEnter += new EventHandler(text_Enter);
			textRect.MouseLeave += new EventHandler(text_Leave);
			textRect.Click += new EventHandler(text_Click);

			// The viewer is switched out of read-only before the document is assigned.
			this.docViewer1.ReadOnly = false;
			this.docViewer1.Document = document;
		}

		private void text_Enter(object sender, System.EventArgs e)
		{
			// The sender is the rectangle wired in CreateDocument.
			TextRectElement te = sender as TextRectElement;
			te.ForeColor = Color.Red;
		}

		private void text_Leave(object sender, System.EventArgs e)
		{
			TextRectElement te = sender as TextRectElement;
			te.ForeColor = Color.Blue;
		}

		private void text_Click(object sender, System.EventArgs e)
		{
			TextRectElement te = sender as TextRectElement;
			// The new text comes from the clock at each click, so every click changes it.
			te.Text = DateTime.Now.ToString();
			te.Update();
		}
	}
}
